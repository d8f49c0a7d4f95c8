/*
 * Holds one module's dubbing form for a language and drives batch speech checks over a list of
 * pending clips, scoring recognized text against config text. CheckError fills a stack from
 * NeedCheckAudioList and starts checks no more than MaxLine at a time, using currentLine as the
 * count of running checks, while CalculateSimilarity compares two strings character by character.
 */
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MOD_SpeechRecognizer
{
    public class VoiceInfoWrapper
    {
        [ShowIf("@false")]
        public VoiceDubbingForm Config;
        [LabelText("错误相似度比对值")]
        public float ErrorMatchingValue = 0.3f;
        [LabelText("同时最大语音识别数")]
        public int MaxLine = 10;
        public FastPrefabPool Pool;
        [LabelText("待检测列表")]
        public List<NeedCheck> NeedCheckAudioList = new List<NeedCheck>();
        private int currentLine = 0;
        public string LanguageType = "Chinese";
        public VoiceInfoWrapper(string language,VoiceDubbingForm config)
        {
            LanguageType = language;
            Config = config;
        }

        public string GetAudioFolderPath()
        {
            // Example: with language Chinese this gives
            // Assets/Resources/Sound/Voice/Chinese/AISpeaker/ followed by the pinyin form of the
            // module name.
            var strAudioPath = "Assets/Resources/Sound/Voice/" + LanguageType + "/AISpeaker/" + GameHelper.ToPinYin(Config.ModuleName);
            return strAudioPath;
        }

        public void GetAudioList()
        {

        }

        [Button("检测错误语音")]
        public async void CheckError()
        {
            currentLine = 0;
            // The pool is made once per wrapper: a root object holding a FastPrefabPool whose
            // template element is a child carrying a SpeakerSpeechRecognizer.
            if (Pool == null)
            {
                GameObject root = new GameObject("RecognizerPool");
                Pool = root.AddComponent<FastPrefabPool>();
                //创建对象池元素
                GameObject item = new GameObject("SpeakerSpeechRecognizer");
                item.AddComponent<SpeakerSpeechRecognizer>();
                GameHelper.RestTransform(item.transform, root.transform);
                Pool.Element = item.transform;
            }
            var tmpStack = new Stack<NeedCheck>();
            //填充所有内容
            NeedCheckAudioList.ForEach(o => tmpStack.Push(o));
            // The loop runs while NeedCheckAudioList has entries, polling every 0.1 seconds and
            // starting at most one check per pass while fewer than MaxLine are counted as running.
            while (NeedCheckAudioList.Count > 0)
            {
                if (currentLine < MaxLine && tmpStack.Count > 0)
                {
                    var next = tmpStack.Pop();
                    Check(next);
                }
                await new WaitForSeconds(0.1f);
            }
        }

        private async void Check(NeedCheck chekcData)
        {
        }


        public double CalculateSimilarity(string text1, string text2)
        {

            HashSet<string> words1 = new HashSet<string>(TokenizeAndClean(text1));
            HashSet<string> words2 = new HashSet<string>(TokenizeAndClean(text2));

            int commonWords = words1.Intersect(words2).Count();
            int totalWords = words1.Union(words2).Count();

            // Ratio of shared to total distinct characters: for abc and abd the shared set {a,b}
            // has 2 and the union {a,b,c,d} has 4, giving 0.5; two empty strings give 0/0, which
            // is NaN in double arithmetic.
            double similarity = (double)commonWords / totalWords;
            return similarity;
        }
        private static IEnumerable<string> TokenizeAndClean(string text)
        {
            //整体相似性
            char[] charArray = text.ToCharArray();
            string[] stringArray = new string[charArray.Length];
            for (int i = 0; i < charArray.Length; i++)
            {
                stringArray[i] = charArray[i].ToString();
            }
            return stringArray.ToList();
        }
    }
}

/*
 * Runs offline speech recognition on an AudioClip and returns the recognized text asynchronously.
 * Install lazily adds a recognizer that loads a Chinese language model from streaming assets, plus
 * an audio clip source. It wires result, finish and failure events to the handlers below. Check
 * resets the flags and text, starts processing, then yields once per frame until OnFinish or
 * OnError sets a flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Recognissimo;
using Recognissimo.Components;
using UnityEngine;
using UnityEngine.Events;

public class SpeakerSpeechRecognizer : MOD_MonoBehaviour
{
    public SpeechRecognizer Recignizer;
    public AudioClipSpeechSource Source;
    public string ResultText;
    bool IsFinished;
    bool IsError;

    public void Install()
    {
        if (Recignizer == null)
        {
            Recignizer = gameObject.AddComponent<SpeechRecognizer>();
            var mode = gameObject.AddComponent<StreamingAssetsLanguageModelProvider>();
            mode.language = SystemLanguage.Chinese;
            mode.languageModels = new List<StreamingAssetsLanguageModel>();
            mode.languageModels.Add(new StreamingAssetsLanguageModel
            {
                language = SystemLanguage.Chinese,
                path = "LanguageModels/cn-CHINESE",
            });
            Recignizer.LanguageModelProvider = mode;
            Recignizer.ResultReady.AddListener(OnResult);
            Recignizer.Finished.AddListener(OnFinish);
            Recignizer.InitializationFailed.AddListener(OnError);
            Recignizer.RuntimeFailed.AddListener(OnError);
        }
        // The source is linked to the recognizer only when created here, so this relies on
        // Recignizer having been set by the block above.
        if (Source == null)
        {
            Source = gameObject.AddComponent<AudioClipSpeechSource>();
            Recignizer.SpeechSource = Source;
        }
    }
    public async Task<string> Check(AudioClip clip)
    {
        Install();
        Source.clip = clip;
        IsFinished = false;
        IsError = false;
        ResultText = "";
        Recignizer.StartProcessing();
        // On an error the loop ends with whatever text arrived so far, which may be empty.
        while (!IsFinished && !IsError)
        {
            await new WaitForEndOfFrame();
        }
        return ResultText;
    }

    void OnResult(Result result)
    {
        // Each result overwrites the previous one, so only the last result before finishing is
        // returned.
        ResultText = result.text;
    }
    void OnError(SpeechProcessorException exception)
    {
        Debug.Log($"{Source.clip.name}生成错误:{exception.Message}");
        IsError = true;
    }
    void OnFinish()
    {
        IsFinished = true;
    }
}

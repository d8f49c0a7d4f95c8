// Stand-in for Recognissimo (offline speech recognition): no language model ships, so the recognizer reports that it can't initialise.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Recognissimo
{
    public class Result
    {
        public string text;
    }

    public class SpeechProcessorException : Exception
    {
        public SpeechProcessorException(string message) : base(message) { }
    }
}

namespace Recognissimo.Components
{
    public abstract class LanguageModelProvider : MonoBehaviour { }

    [Serializable]
    public class StreamingAssetsLanguageModel
    {
        public SystemLanguage language;
        public string path;
    }

    public class StreamingAssetsLanguageModelProvider : LanguageModelProvider
    {
        public SystemLanguage language;
        public List<StreamingAssetsLanguageModel> languageModels = new List<StreamingAssetsLanguageModel>();
    }

    public abstract class SpeechSource : MonoBehaviour { }

    public class AudioClipSpeechSource : SpeechSource
    {
        public AudioClip clip;
    }

    [Serializable] public class ResultEvent : UnityEvent<Result> { }
    [Serializable] public class SpeechProcessorExceptionEvent : UnityEvent<SpeechProcessorException> { }

    public class SpeechRecognizer : MonoBehaviour
    {
        public LanguageModelProvider LanguageModelProvider { get; set; }
        public SpeechSource SpeechSource { get; set; }
        public ResultEvent ResultReady = new ResultEvent();
        public UnityEvent Finished = new UnityEvent();
        public SpeechProcessorExceptionEvent InitializationFailed = new SpeechProcessorExceptionEvent();
        public SpeechProcessorExceptionEvent RuntimeFailed = new SpeechProcessorExceptionEvent();

        /// <summary>Starts recognition; the speech engine and its models are not here, so initialisation fails.</summary>
        public void StartProcessing()
            => InitializationFailed.Invoke(new SpeechProcessorException("The speech recognition engine can't be loaded: no language model or native recognizer is available."));
    }
}

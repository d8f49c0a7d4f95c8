using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Plays the game's audio: one background music track with fades, sound effects that each get a
/// handle (a uint, never 0) to stop them by, and one spoken voice line at a time. Voice lines share
/// the handle numbering, so CurrentPlayVoiceId and CurrentCloseVoiceId can be told apart from sound
/// handles. The three volumes (0 to 1) and the voice switch are kept in PlayerPrefs.
/// </summary>
[ResourceConfig("Prefabs/AudioManager", false)]
public class AudioManager : PrefabSingleton<AudioManager>
{
    private class SoundRecord
    {
        public AudioSource Source;
        public AudioClipData Data;
        public bool IsLoop;
        public float EndTime;
    }

    public AudioSource BgmSource;
    public AudioSource VoiceSource;

    /// <summary>
    /// Reference of the music last asked for, or null when the music was cleared.
    /// </summary>
    public AudioResourceReference CurrentBgm;

    /// <summary>
    /// Id of the voice line last started.
    /// </summary>
    public uint CurrentPlayVoiceId;

    /// <summary>
    /// Id of the voice line that last ended, by finishing or by being stopped.
    /// </summary>
    public uint CurrentCloseVoiceId;

    public bool IsPlayVoiceing;

    private float _bgmVolume = 0.6f;
    private float _soundVolume = 1f;
    private float _voiceVolume = 1f;
    private bool _voiceEnable = true;

    private uint _lastHandle;
    private readonly Dictionary<uint, SoundRecord> _sounds = new Dictionary<uint, SoundRecord>();
    private AudioClipData _bgmData;
    private float _bgmFade = 1f;
    private int _bgmVersion;
    private uint _playingVoiceId;
    private float _voiceEndTime;

    public float BgmVolume
    {
        get { return _bgmVolume; }
        set
        {
            _bgmVolume = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("BgmVolume", _bgmVolume);
            _ApplyBgmVolume();
        }
    }

    public float SoundVolume
    {
        get { return _soundVolume; }
        set
        {
            _soundVolume = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("SoundVolume", _soundVolume);
            foreach (var record in _sounds.Values)
            {
                if (record.Source != null)
                {
                    record.Source.volume = _soundVolume * (record.Data != null ? record.Data.Volume : 1f);
                }
            }
        }
    }

    public float VoiceVolume
    {
        get { return _voiceVolume; }
        set
        {
            _voiceVolume = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("VoiceVolume", _voiceVolume);
            if (VoiceSource != null)
            {
                VoiceSource.volume = _voiceVolume;
            }
        }
    }

    /// <summary>
    /// Off when the player chose no voice (SpeakVoiceType 0); turning it off stops the voice.
    /// </summary>
    public bool VoiceEnable
    {
        get { return _voiceEnable; }
        set
        {
            _voiceEnable = value;
            if (!value)
            {
                StopVoice();
            }
        }
    }

    protected override void Initialize()
    {
        if (BgmSource == null)
        {
            BgmSource = _CreateSource("Bgm");
        }
        if (VoiceSource == null)
        {
            VoiceSource = _CreateSource("Voice");
        }
        BgmSource.loop = true;
        VoiceSource.loop = false;
        _bgmVolume = PlayerPrefs.GetFloat("BgmVolume", 0.6f);
        _soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        _voiceVolume = PlayerPrefs.GetFloat("VoiceVolume", 1f);
        _voiceEnable = PlayerPrefs.GetInt("SpeakVoiceType", 1) != 0;
        VoiceSource.volume = _voiceVolume;
        _ApplyBgmVolume();
    }

    protected override void Uninitialize()
    {
        _bgmVersion++;
        StopAllSound(true);
    }

    private void Update()
    {
        if (_sounds.Count > 0)
        {
            var finished = new List<uint>();
            foreach (var pair in _sounds)
            {
                if (pair.Value.Source != null && !pair.Value.IsLoop && Time.time >= pair.Value.EndTime)
                {
                    finished.Add(pair.Key);
                }
            }
            finished.ForEach(StopSound);
        }

        if (IsPlayVoiceing && Time.time >= _voiceEndTime)
        {
            IsPlayVoiceing = false;
            CurrentCloseVoiceId = _playingVoiceId;
        }
    }

    #region Sound

    /// <summary>
    /// Plays a sound effect. The handle is reported at once, before the clip loads; the length
    /// callback gets the clip's length in seconds once it is known (0 when there is no clip).
    /// A looping sound plays until StopSound.
    /// </summary>
    public async void PlaySound(AudioClipData data, bool isLoop = false, UnityAction<float> lengthCallback = null, UnityAction<uint> handleCallback = null)
    {
        uint handle = ++_lastHandle;
        var record = new SoundRecord { Data = data, IsLoop = isLoop };
        _sounds.Add(handle, record);
        handleCallback?.Invoke(handle);

        AudioClip clip = await _LoadClip(data);
        // Stopped while loading, or the manager went away.
        if (this == null || !_sounds.ContainsKey(handle))
        {
            lengthCallback?.Invoke(0);
            return;
        }
        if (clip == null)
        {
            _sounds.Remove(handle);
            lengthCallback?.Invoke(0);
            return;
        }

        record.Source = _CreateSource("Sound_" + handle);
        record.Source.clip = clip;
        record.Source.loop = isLoop;
        record.Source.volume = _soundVolume * (data != null ? data.Volume : 1f);
        record.EndTime = Time.time + clip.length;
        record.Source.Play();
        lengthCallback?.Invoke(clip.length);
    }

    /// <summary>
    /// Plays a sound of the resource library by its key.
    /// </summary>
    public void PlaySound(string key)
    {
        PlaySound(new AudioClipData()
        {
            AudioReference = new AudioResourceReference()
            {
                ReferenceType = EAudioReferenceType.Sound,
                Key = key
            }
        });
    }

    /// <summary>
    /// Stops the sound with the handle; unknown handles are ignored.
    /// </summary>
    public void StopSound(uint handle)
    {
        if (!_sounds.TryGetValue(handle, out var record))
        {
            return;
        }
        _sounds.Remove(handle);
        if (record.Source != null)
        {
            record.Source.Stop();
            Destroy(record.Source.gameObject);
        }
    }

    /// <summary>
    /// Stops every sound effect and the voice, and the music too when includeBgm is set.
    /// </summary>
    public void StopAllSound(bool includeBgm)
    {
        var handles = new List<uint>(_sounds.Keys);
        handles.ForEach(StopSound);
        StopVoice();
        if (includeBgm)
        {
            SetBgm(null);
        }
    }

    #endregion

    #region Bgm

    /// <summary>
    /// Switches the music at once; null stops it.
    /// </summary>
    public async void SetBgm(AudioClipData data)
    {
        int version = ++_bgmVersion;
        CurrentBgm = data?.AudioReference;
        AudioClip clip = await _LoadClip(data);
        if (this == null || version != _bgmVersion)
        {
            return;
        }
        _bgmFade = 1f;
        _PlayBgm(data, clip);
    }

    /// <summary>
    /// Fades the current music out and the new one in, each over the data's FadeTime.
    /// </summary>
    public void SetBgmFadeInOut(AudioClipData data)
    {
        SetBgmFadeInOut(data, data != null ? data.FadeTime : 1f);
    }

    /// <summary>
    /// Fades the current music out over fadeTime seconds, then fades the new one in over the same
    /// time. A later music change cancels an unfinished one.
    /// </summary>
    public async void SetBgmFadeInOut(AudioClipData data, float fadeTime)
    {
        int version = ++_bgmVersion;
        CurrentBgm = data?.AudioReference;
        var loading = _LoadClip(data);
        if (BgmSource != null && BgmSource.clip != null)
        {
            await _FadeBgm(0f, fadeTime, version);
        }
        AudioClip clip = await loading;
        if (this == null || version != _bgmVersion)
        {
            return;
        }
        _bgmFade = 0f;
        _PlayBgm(data, clip);
        await _FadeBgm(1f, fadeTime, version);
    }

    /// <summary>
    /// Fades the music out over fadeTime seconds and stops it.
    /// </summary>
    public async void SetBgmFadeOut(float fadeTime = 1f)
    {
        int version = ++_bgmVersion;
        CurrentBgm = null;
        await _FadeBgm(0f, fadeTime, version);
        if (this == null || version != _bgmVersion)
        {
            return;
        }
        _PlayBgm(null, null);
    }

    private void _PlayBgm(AudioClipData data, AudioClip clip)
    {
        _bgmData = data;
        BgmSource.Stop();
        BgmSource.clip = clip;
        _ApplyBgmVolume();
        if (clip != null)
        {
            BgmSource.Play();
        }
    }

    private async Task _FadeBgm(float target, float fadeTime, int version)
    {
        float start = _bgmFade;
        float time = 0f;
        while (fadeTime > 0f && time < fadeTime)
        {
            await new WaitForEndOfFrame();
            if (this == null || version != _bgmVersion)
            {
                return;
            }
            time += Time.deltaTime;
            _bgmFade = Mathf.Lerp(start, target, time / fadeTime);
            _ApplyBgmVolume();
        }
        _bgmFade = target;
        _ApplyBgmVolume();
    }

    private void _ApplyBgmVolume()
    {
        if (BgmSource != null)
        {
            BgmSource.volume = _bgmVolume * _bgmFade * (_bgmData != null ? _bgmData.Volume : 1f);
        }
    }

    #endregion

    #region Voice

    /// <summary>
    /// Speaks a line in the speaker's voice, stopping the line before. Returns the line's length
    /// in seconds, or 0 when voice is off or no clip is found; in that case the line counts as
    /// ended at once (CurrentCloseVoiceId is its id).
    /// </summary>
    public async Task<float> PlayVoice(string speaker, string text, bool isDialog = false)
    {
        StopVoice();
        uint id = ++_lastHandle;
        CurrentPlayVoiceId = id;
        _playingVoiceId = id;
        AudioClip clip = null;
        if (_voiceEnable && !string.IsNullOrEmpty(text))
        {
            clip = await Singleton<VoiceManager>.Instance.GetAudioClip(speaker, text, isDialog);
        }
        // Another line started, or this one was stopped, while the clip loaded.
        if (this == null || _playingVoiceId != id || !_voiceEnable || clip == null)
        {
            CurrentCloseVoiceId = id;
            return 0f;
        }
        return _StartVoice(id, clip);
    }

    /// <summary>
    /// Plays a ready voice clip (the speaker test of the editor); returns its length.
    /// </summary>
    public float PlayVoice(AudioClip clip)
    {
        StopVoice();
        uint id = ++_lastHandle;
        CurrentPlayVoiceId = id;
        _playingVoiceId = id;
        if (clip == null)
        {
            CurrentCloseVoiceId = id;
            return 0f;
        }
        return _StartVoice(id, clip);
    }

    private float _StartVoice(uint id, AudioClip clip)
    {
        VoiceSource.Stop();
        VoiceSource.clip = clip;
        VoiceSource.volume = _voiceVolume;
        VoiceSource.Play();
        IsPlayVoiceing = true;
        _voiceEndTime = Time.time + clip.length;
        return clip.length;
    }

    /// <summary>
    /// Stops the voice line being spoken.
    /// </summary>
    public void StopVoice()
    {
        if (_playingVoiceId == 0)
        {
            return;
        }
        if (VoiceSource != null)
        {
            VoiceSource.Stop();
        }
        IsPlayVoiceing = false;
        CurrentCloseVoiceId = _playingVoiceId;
        _playingVoiceId = 0;
    }

    /// <summary>
    /// Stops the voice line only if it is the one with this id.
    /// </summary>
    public void StopVoice(uint voiceId)
    {
        if (voiceId != 0 && voiceId == _playingVoiceId)
        {
            StopVoice();
        }
    }

    #endregion

    private AudioSource _CreateSource(string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go.AddComponent<AudioSource>();
    }

    private static async Task<AudioClip> _LoadClip(AudioClipData data)
    {
        if (data == null || data.AudioReference == null || string.IsNullOrEmpty(data.AudioReference.Key))
        {
            return null;
        }
        AudioClip clip = null;
        await data.AudioReference.GetResLoad(o => clip = o);
        return clip;
    }
}

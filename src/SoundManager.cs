/*
 * Persistent singleton owning four AudioSources: background music, effects, speech and UI buttons.
 * The saved volume is read from PlayerPrefs on Awake and applied to the background and effect
 * sources only. Effects and button clicks use PlayOneShot, so they overlap. The speech source is
 * stopped and restarted, so a new clip cuts the old one off. TemporaryBgAc(true) saves the music
 * clip and whether it was playing, and TemporaryBgAc(false) restores both.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager self;
    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;
    public AudioSource uiBtnAS;

     

    public AudioClip ef_UI;//UI音效

    public AudioClip[] normalEnemyDead;//普通敌人死亡音效
    public AudioClip[] nurseEnemyDead;
    public AudioClip[] butchEnemyDead;

    public AudioClip[] headShootAudioClip;//爆头音效
    public AudioClip playerHurtAudioClip;//玩家受伤音效
    public AudioClip[] enemyBornAudioClip;//敌人出生音效

    public AudioClip[] uiBtnAudioClip;//UI按钮音效

    public AudioClip bg_boss;

    public AudioClip oilBoxDeadAudioClip;//油桶爆炸声

    private Dictionary<string,float> EffectAudioDic=new Dictionary<string, float>();//特效音效字典

    public bool beAllSoundPlay;

    public float soundvoice; 

    private void Awake()
    {
        self = this;
        // Falls back to 0.5 when no volume has been saved.
        soundvoice = PlayerPrefs.GetFloat("voiceCurSlider", 0.5f);
        DontDestroyOnLoad(this.gameObject);
        SetAllSoundVoice();
    }

    public void SetAllSoundVoice()
    {
        SetBgAudioVolume(soundvoice);
        SetEffectAudioVolume(soundvoice);
    }

    public void SetPlayUIBtnSound(AudioClip audioClip)
    {
        uiBtnAS.PlayOneShot(audioClip);
    }

    /// <summary>
    /// Sets full volume 1, not the saved soundvoice; SetAllSoundVoice puts the saved value back.
    /// </summary>
    public void SetAllSoundPlay()
    {
        beAllSoundPlay = true;
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
    }

    public void SetAllSoundStop()
    {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
    }
    

    public void SetEffectAC(AudioClip audioClip)
    {
        effectAS.PlayOneShot(audioClip);
    }

    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        // A null clip leaves the current speech playing.
        if (audioClip == null)
            return;
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
       
    }

    

    public void SetStopSpeakAC()
    {
        speakAS.Stop();
    }

    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }

    public void SetPlayBgAC(bool isPlay)
    {
        if (isPlay)
            bgAS.Play();
        else
            bgAS.Stop();
    }


    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }


    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }

    /// <summary>
    /// A clip name seen for the first time is stored with the clip's length and allowed; after that
    /// it is allowed only while the stored value is 0 or less.
    /// </summary>
    private bool isCanPlayEffect(AudioClip CurAudioClip)
    {
        
        if (EffectAudioDic.ContainsKey(CurAudioClip.name))
        {
            if (EffectAudioDic[CurAudioClip.name] <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            EffectAudioDic.Add(CurAudioClip.name,CurAudioClip.length);
            return true;
        }        
    }

    bool isBeforeBgPlaying;
    AudioClip acBefore;
    public void TemporaryBgAc(bool isStart)
    {
        if (isStart)
        {
            // Snapshot taken before a temporary track replaces the music.
            isBeforeBgPlaying = bgAS.isPlaying;
            acBefore = bgAS.clip;
        }
        else
        {
            // Order matters: the clip overload restarts playback, then the bool overload stops it
            // again if music was not playing before.
            SetPlayBgAC(acBefore);
            SetPlayBgAC(isBeforeBgPlaying);
        }

    }

    public void PlayBgAudioClip()
    {
        // Plays the fight music of the chapter selected in DataManager.Instance.curSelectChapterI.
        SetPlayBgAC(LevelManager.instance.levelInfors[DataManager.Instance.curSelectChapterI].level_bgfight);
    }
   
}

/*
 * Plays the background music and one-shot sound effects, and makes one instance reachable from
 * other code through PersistentPool. Awake registers the first AudioController under its type, and
 * any later instance removes only this component. Pause and Play change the music source only when
 * its state differs. Each Play* method fires one clip on the FX source.
 */
using UnityEngine;

/// <summary>
/// Controlling all sounds and music in the game.
/// </summary>
public class AudioController : MonoBehaviour
{
    //Audio source for music
    [SerializeField]
    private AudioSource m_BackgroundMusic;
    //Audio source for FX
    [SerializeField]
    private AudioSource m_FX;

    [Header("Audio Clips")]
    [SerializeField]
    private AudioClip m_Click;
    [SerializeField]
    private AudioClip m_Count;
    [SerializeField]
    private AudioClip m_Go;
    [SerializeField]
    private AudioClip m_CheckPointPass;
    [SerializeField]
    private AudioClip m_CheckPointFail;
    [SerializeField]
    private AudioClip m_CheckPointWait;
    [SerializeField]
    private AudioClip m_Finish;
    [SerializeField]
    private AudioClip m_StarWon;
    [SerializeField]
    private AudioClip m_AddStar;

    private void Awake()
    {
        // Destroy(this) removes only this component, so the instance already registered keeps
        // serving every Resolve<AudioController>() call.
        if (PersistentPool.IsRegistred<AudioController>())
        {
            Destroy(this);
        }
        else
        {
            PersistentPool.Register<AudioController>(this);
        }
    }

    // Use this for initialization
    void OnEnable ()
    {
	
	}

    public void Pause()
    {
        // With this guard, Pause does nothing when the music is already stopped or paused.
        if (!m_BackgroundMusic.isPlaying)
        {
            return;
        }
        m_BackgroundMusic.Pause();
    }

    public void Play()
    {
        // Without this guard, calling Play on a source that is already playing would restart the
        // track.
        if (m_BackgroundMusic.isPlaying)
        {
            return;
        }
        m_BackgroundMusic.Play();
    }

    public void PlayClick()
    {
        // PlayOneShot leaves the FX source's assigned clip alone, so several effects can overlap
        // instead of cutting each other off.
        m_FX.PlayOneShot(m_Click);
    }

    public void PlayCount()
    {
        m_FX.PlayOneShot(m_Count);
    }

    public void PlayGo()
    {
        m_FX.PlayOneShot(m_Go);
    }

    public void PlayCheckPointPass()
    {
        m_FX.PlayOneShot(m_CheckPointPass);
    }

    public void PlayCheckPointFail()
    {
        m_FX.PlayOneShot(m_CheckPointFail);
    }

    public void PlayCheckPointWait()
    {
        m_FX.PlayOneShot(m_CheckPointWait);
    }

    public void PlayFinish()
    {
        m_FX.PlayOneShot(m_Finish);
    }

    public void PlayStarWon()
    {
        m_FX.PlayOneShot(m_StarWon);
    }

    public void PlayAddStar()
    {
        m_FX.PlayOneShot(m_AddStar);
    }
}

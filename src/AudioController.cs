/*
 * Pauses this object's AudioSource while CloseCombatManager.isInPause is set. When the pause ends
 * it calls Play again only if the source was playing when the pause began, and each transition
 * runs once per pause.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    bool isInPause;
    
    bool isPlaying;
    void Update()
    {
        if (CloseCombatManager.isInPause)
        {
            if (!this.isInPause)
            {
                this.isPlaying = audio.isPlaying;
                if (this.isPlaying)
                {
                    audio.Pause();
                }
                this.isInPause = true;
            }
        }
        else if (this.isInPause)
        {
            if (this.isPlaying)
            {
                audio.Play();
            }
            this.isInPause = false;
        }
    }
}

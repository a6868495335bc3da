/*
 * Plays a configured clip as a one-shot on this object's AudioSource.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class QuestSound : MonoBehaviour
{
    [SerializeField] private AudioClip _clip;

    private AudioSource _source;

    private void Initialize()
    {
        _source = gameObject.GetComponent<AudioSource>();
    }
    
    public void PlaySound()
    {
        // The source is fetched lazily, so PlaySound works even when it is called before any other
        // setup.
        if (_source == null) Initialize();
        _source.PlayOneShot(_clip);
    }
}

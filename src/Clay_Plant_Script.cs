/*
 * Starts the named clip on the Animator's base layer when enabled, either from its beginning or
 * from a random normalized point. It then applies the playback speed and removes itself.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

using Rewired;

public class Clay_Plant_Script : MonoBehaviour
{
    Animator anim;

    public float speed = 1;
    public string clipName;
    public bool randomOffsetBool;
    float randomOffset;
    
    void OnEnable()
    {
        anim = GetComponent<Animator>();
        if (randomOffsetBool)
        {
            anim.Play(clipName, 0, UnityEngine.Random.Range(0f, 1f));
        }
        else
        {
            anim.Play(clipName, 0, 0f);
        }
        anim.speed = speed;
        // Destroys only this component, not the GameObject; the Animator keeps the clip and speed
        // already set.
        Destroy(this);
    }
}

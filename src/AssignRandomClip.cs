/*
 * On every enable, plays a state name chosen at random from clipsArray on this object's Animator.
 */
using UnityEngine;

public class AssignRandomClip : MonoBehaviour {

    public string[] clipsArray;

    Animator anim;

    void OnEnable(){
        anim = GetComponent<Animator>();
        anim.Play(clipsArray[Random.Range(0, clipsArray.Length)]);
    }
	
}

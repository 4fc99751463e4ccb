/*
 * Keeps a three-way mood (happy, scared or neutral) with at most one flag set, and pushes both
 * flags to the Animator's isHappy and isScared bools, skipping this when no Animator is found.
 */
using UnityEngine;

public class Player_AnimationControl : MonoBehaviour {
	
	private Animator anim;
	private bool isHappy;
	private bool isScared;
	public bool hasEvent;
	
	void Awake(){
		anim = GetComponent<Animator>();
		isHappy = false;
		isScared = false;
	}
	
	public bool IsHappy(){
		return isHappy;
	}
	
	public bool IsScared(){
		return isScared;
	}
	public void BeHappy(){
		isHappy = true;
		isScared = false;
		UpdateAnim();
	}
	
	public void BeScared(){
		isHappy = false;
		isScared = true;
		UpdateAnim();
	}
	
	public void BeNeutral(){
		isHappy = false;
		isScared = false;
		UpdateAnim();
	}
	
	private void UpdateAnim(){
		if (anim){
			anim.SetBool("isScared",isScared);
			anim.SetBool("isHappy",isHappy);
		}
	}
	
}

/*
 * Mirrors a pickup's state into the Animator bools Ready and InUse, and reads the Fire and Fire2
 * float parameters as events when hasEvent is set.
 */
using UnityEngine;

public class PickupAnimControl : MonoBehaviour {
	
	private Animator anim;
	private bool isReady;
	private bool inUse;
	public bool hasEvent;
	
	void Awake(){
		anim = GetComponent<Animator>();
		isReady = false;
		inUse = false;
	}
	
	public void SetReady(){
		// This toggles rather than sets, so two calls return the flag to its earlier value.
		isReady = !isReady;
		if (anim){
			anim.SetBool("Ready",isReady);
		}
	}
	public void SetUse(bool isUsing){
		if (inUse != isUsing){
			inUse = isUsing;
			// Only a real change is sent, and unlike SetReady there is no null check on anim.
			anim.SetBool("InUse",inUse);
		}
	}
	public bool GetFireEvent(){
		if (hasEvent){
			// The event counts as fired while the curve value is 1 or more.
			if (anim.GetFloat("Fire") >= 1)
				return true;
			else
				return false;
		}
		else{
			return false;
		}
	}
	public bool GetFire2Event(){
		if (hasEvent){
			if (anim.GetFloat("Fire2") >= 1){
				return true;
			}
			else{
				return false;
			}
		}
		else{
			return false;
		}
	}
	public bool GetUse(){
		return inUse;
	}
	public bool GetReadiness(){
		return isReady;
	}
	
}

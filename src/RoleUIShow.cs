/*
 * Drives a menu character's Animator. Update starts one waiting coroutine whenever isChangeState
 * is set, and the coroutine sets the flag again when done, so the waits chain. Each frame, the
 * current state is mirrored into three Animator bools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

public class RoleUIShow : MonoBehaviour {

	// Use this for initialization
	public Animator roleAnimi;
	public enum RoleState{
		Idel,
		LeftAndRightLook,
		RotateGun}
	;
	public RoleState myState;
	bool isChangeState;
	void Start () {
		myState = RoleState.Idel;
		isChangeState = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isChangeState)
		{
			isChangeState = false;
			WaitTimePlayAnim();
		}	
		AnimatorPlay ();
	}
	public void AnimatorPlay()
	{
		if(myState == RoleState.Idel)
		{
			roleAnimi.SetBool("isLeftAndRightLook",false);
			roleAnimi.SetBool("isIdel",true);
			roleAnimi.SetBool("isRotateGun",false);
		}
		if(myState == RoleState.LeftAndRightLook)
		{
			roleAnimi.SetBool("isLeftAndRightLook",true);
			roleAnimi.SetBool("isIdel",true);
			roleAnimi.SetBool("isRotateGun",false);
		}
		if(myState == RoleState.RotateGun)
		{
			roleAnimi.SetBool("isLeftAndRightLook",false);
			roleAnimi.SetBool("isIdel",true);
			roleAnimi.SetBool("isRotateGun",true);
		}
	}
	public void StopPlay()
	{
		myState = RoleState.Idel;
	}
	public void WaitTimePlayAnim()
	{
		StartCoroutine(WaitTime());
	}
	IEnumerator WaitTime()
	{
		int num = 0;
		int stateIndex = 0;
		System.Random ran = new System.Random();
		// Next(3,7) excludes 7, so the wait is 3 to 6 whole seconds.
		int time = ran.Next(3,7);
		while(num < time)
		{
			num++;
			yield return new WaitForSeconds(1);
		}
		isChangeState = true;
		// Next(1,3) yields 1 or 2, so Idel is never picked here; only StopPlay returns to it.
		stateIndex = ran.Next(1,3);
		switch (stateIndex)
		{
			case 1:
			{
				myState = RoleState.LeftAndRightLook;
				break;
			}
			case 2:
			{
				myState = RoleState.RotateGun;
				break;
			}
		}
	}
}

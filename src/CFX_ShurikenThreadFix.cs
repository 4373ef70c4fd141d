/*
 * Turns off emission on particle systems here and in children, then one frame later re-enables and
 * replays them.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;
	
	void Awake()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(var ps in systems)
			ps.enableEmission = false;
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame()
	{
		yield return null;
		foreach(var ps in systems)
		{
			ps.enableEmission = true;
			// Passing true also plays their child systems.
			ps.Play(true);
		}
	}
}

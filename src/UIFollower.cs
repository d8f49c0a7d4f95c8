/*
 * Every frame, copies Target's world position onto this object's transform.
 */
using UnityEngine;

public class UIFollower : MonoBehaviour
{
	public Transform Target;

	private void Update()
	{
		base.transform.position = Target.position;
	}
}

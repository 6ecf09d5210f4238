/*
 * A MonoBehaviour whose only member is the empty nested enum NameSE.
 */
using UnityEngine;

public class EvSECtrl : MonoBehaviour
{
	public enum NameSE
    {
	}
}

/*
 * Spins this object about its z axis at 4 degrees per second, but only if GameInfo.AreaNum was 9
 * when Start ran.
 */
using UnityEngine;

public class bk02_10CmCtrl : MonoBehaviour {
	private bool flagExe = false;
	void Start () {
		if (GameInfo.AreaNum == 9) {
			flagExe = true;
		}
	}
	
	void Update () {
		if (flagExe) {
			this.transform.Rotate(new Vector3(0,0,4)* Time.deltaTime);		
		}
	}
}

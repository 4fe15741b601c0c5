/*==================================================
file:    LookAtCamera.cs
brief:   首次载入给界面上部树木添加摄影机看向脚本
==================================================*/
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Camera camera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Keeps this object 5.5 units in front of the camera every frame.
        Vector3 lookVec = this.camera.transform.position + (this.camera.transform.forward.normalized * 5.5f);
        this.transform.position = lookVec;
        // Faces the object along the camera's forward direction, so it keeps its orientation as
        // the camera turns.
        this.transform.LookAt(this.transform.position + this.camera.transform.forward);
	}
}

/*====================================================================================
file:    empty.cs
brief:   载入空白场景测试脚本
====================================================================================*/
using UnityEngine;

/// <summary>
/// Like GoToStart, it loads "GameScene" as soon as it starts. The scene holding this object only
/// hands off to the main scene.
/// </summary>
public class empty : MonoBehaviour {
	
	void Start () {
        Application.LoadLevel("GameScene");
	}

    void Update()
    {

    }
}

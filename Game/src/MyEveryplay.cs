/*
 * Keeps its object across scene loads. It subscribes to the static ReadyForRecording event in
 * Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class MyEveryplay : MonoBehaviour
{    
    void Awake()
    {
        DontDestroyOnLoad(gameObject); //让everyplay在切换场景时不变
    }
  	
    void Start ()
    {
        Everyplay.ReadyForRecording += OnReadyForRecording;
    }

    void OnDestroy ()
    {
        // Without this, the static event would keep a reference to a destroyed component.
        Everyplay.ReadyForRecording -= OnReadyForRecording;
    }
	
    void Update ()
    {
	
    }

    public void OnReadyForRecording(bool enabled)
    {
        if (enabled)
        {
            
        }
    }
}

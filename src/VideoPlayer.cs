/*
 * Starts a full-screen movie on handheld devices, with a black background and no controls, when
 * this component starts.
 */
using UnityEngine;

public class VideoPlayer : MonoBehaviour
{
	void Start ()
	{
		Handheld.PlayFullScreenMovie ("prueba7.mp4", Color.black, FullScreenMovieControlMode.Hidden);
	}
}

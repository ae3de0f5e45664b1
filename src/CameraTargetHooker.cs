/*
 * On start, adds the hero's transform as a ProCamera2D target so the camera follows it.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraTargetHooker : MonoBehaviour
{
	void Start()
	{
		// Connect to the camera.
		ProCamera2D camera = ProCamera2D.Instance;
		camera.AddCameraTarget(Hero.Instance.Tfm.transform, 1f, 1f, 0f, Vector2.zero);
	}
}

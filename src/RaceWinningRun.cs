using UnityEngine;

/// <summary>
/// The winner's victory run: put on the winning horse after the result board, it takes the horse
/// back to where it was 100 m before the finish, turns the camera on it and plays the victory
/// poses (the side facing the stand: left on inverse courses) until they end.
/// </summary>
public class RaceWinningRun : MonoBehaviour
{
	public RaceHorse winningHorse;
	public Vector3 startPosition;
	public bool isG1;
	public bool overseas;

	private bool running;

	public void beginWinningRun()
	{
		winningHorse.transformX = startPosition.x;
		winningHorse.transformY = startPosition.y;
		winningHorse.transformZ = startPosition.z;
		winningHorse.self.transform.localPosition = startPosition;

		string side = winningHorse.inverse ? "Left" : "Right";
		RaceHorseAnimation anim = winningHorse.horseAnimation;
		anim.setAnimationEvent(new string[] { "horseJockeyRunVpose" + side, "horseJockeyRunVpose2" + side }, "animations/horse/horseJockey/");
		anim.setVictory("horseJockeyRunVpose" + side, "horseJockeyRunVpose2" + side);
		anim.isWinningRun = true;
		anim.WINNING_RUN_END_POSE += endWinningRun;

		GameObject camera = GameObject.FindGameObjectWithTag("Camera(3D)");
		SuperCamera superCamera = camera != null ? camera.GetComponent<SuperCamera>() : null;
		if (superCamera != null) {
			superCamera.targetObject = winningHorse.modelHorse;
			superCamera.stickyDistance = 8f;
			superCamera.stickyHeight = 2f;
			superCamera.stickyOrbit = winningHorse.inverse ? -90f : 90f;
			superCamera.stickToObject = true;
			superCamera.stateReached = false;
		}
		running = true;
	}

	private void Update()
	{
		if (running) {
			winningHorse.horseAnimation.playVictory();
		}
	}

	private void endWinningRun()
	{
		running = false;
		winningHorse.horseAnimation.WINNING_RUN_END_POSE -= endWinningRun;
	}
}

using UnityEngine;

public static class AGameUtils {
	/// <summary>
	/// Opens the player's mail app on a feedback message.
	/// </summary>
	public static void SendFeedbackMail(){
		Application.OpenURL ("mailto:feedback@example.com?subject=Game%20feedback");
	}
}

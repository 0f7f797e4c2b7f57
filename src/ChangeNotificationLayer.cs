/*
 * On start, moves the object named Notifications to last sibling so it draws above its siblings.
 */
using UnityEngine;

public class ChangeNotificationLayer : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		if (GameObject.Find ("Notifications"))
		{
			GameObject notificationItem = GameObject.Find ("Notifications");
			notificationItem.transform.SetAsLastSibling();
		}
	}
}

/*
 * Holds only a static app key string and a static instance slot.
 */
using UnityEngine;

public class RRAmazonAdController : MonoBehaviour
{
	public static string APP_KEY = "YOUR_AMAZON_APP_KEY";

	public static RRAmazonAdController Instance;
}

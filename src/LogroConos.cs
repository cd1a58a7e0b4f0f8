/*
 * Counts trigger contacts in a saved PlayerPrefs total, reporting each to Google Play Games, then
 * explodes and destroys this object.
 */
using GooglePlayGames;
using UnityEngine;

public class LogroConos : MonoBehaviour
{
	public int tirados;

	private void Start()
	{
		tirados = PlayerPrefs.GetInt("LogroConos100");
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		// Once the saved total reaches 100, contacts do nothing, including no explosion.
		if (PlayerPrefs.GetInt("LogroConos100") < 100)
		{
			tirados = PlayerPrefs.GetInt("LogroConos100") + 1;
			PlayerPrefs.SetInt("LogroConos100", tirados);
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1, delegate
			{
			});
			GetComponent<MeshExploder>().Explode();
			Destroy(gameObject);
		}
	}
}

/*
 * Turns truck and trailer collisions into damage. A truck hit lowers a radial dashboard fill and,
 * at low values, shows an engine warning or a wreck screen. A trailer hit lowers a saved trailer
 * damage value and briefly swaps in a cargo damage panel. A three-second cooldown after each
 * accepted collision lets at most one hit count per window. Truck hits are also counted, saved on
 * disable, pause and quit, and used to report two achievements.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TruckDamage : MonoBehaviour
{
	private Image damage;

	public bool isTrailer;

	private bool getDamage = true;

	private bool isRescueShowing;

	private int layer;

	private bool messageShown;

	private int accTimes;

	private bool auth;

	private bool isAndroid;

	private bool checkAcc = true;

	private void Start()
	{
		layer = LayerMask.NameToLayer("Road");
		if (GameObject.Find("UI") && GameObject.Find("UI/DashBoard/TruckDamage/Radial"))
		{
			damage = GameObject.Find("UI/DashBoard/TruckDamage/Radial").GetComponent<Image>();
		}
		// Counting stops for good once all three saved flags are 1; otherwise the saved count
		// resumes from where it was left.
		if (PlayerPrefs.GetInt("ahgjh33d4xgjgr4f", 0) == 1 && PlayerPrefs.GetInt("ahgjh33d4xgjgr4f211", 0) == 1 && PlayerPrefs.GetInt("ahgjh33d4xgjgr4f21134xs", 0) == 1)
		{
			checkAcc = false;
		}
		else
		{
			accTimes = PlayerPrefs.GetInt("asdasakazaasdasdk3tim", 0);
		}
		auth = Social.localUser.authenticated;
		isAndroid = Application.platform == RuntimePlatform.Android;
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (!getDamage)
		{
			return;
		}
		// The cooldown starts before the road check, so touching the road also blocks damage for
		// three seconds.
		getDamage = false;
		StartCoroutine(LastDamage());
		if (collision.gameObject.layer == layer)
		{
			return;
		}
		if (!isTrailer)
		{
			// Loss is relative speed over 800: at fill 0.9 and speed 40, the fill becomes 0.85.
			float fill = damage.fillAmount - collision.relativeVelocity.magnitude / 800f;
			// Results of 0.05 or less snap to zero so the wreck check below can fire.
			if (fill > 0.05)
			{
				damage.fillAmount = fill;
			}
			else
			{
				damage.fillAmount = 0f;
			}
			Prefs.TruckDamage = damage.fillAmount;
			// Reading the wreck panel's state keeps Wreck from running again while that panel is
			// already shown.
			isRescueShowing = damage.transform.parent.Find("Wreck").gameObject.activeSelf;
			if (damage.fillAmount == 0f && !isRescueShowing)
			{
				Wreck();
			}
			// The warning can appear again after it hides, since the hide coroutine clears
			// messageShown.
			if (!messageShown && damage.fillAmount < 0.3)
			{
				ShowEngineMessage();
			}
			if (checkAcc)
			{
				accTimes++;
				if (accTimes >= 10 && PlayerPrefs.GetInt("ahgjh33d4xgjgr4f", 0) == 0)
				{
					Debug.Log("123");
				}
				// Reported on every counted hit until the success callback saves the flag, after
				// which the condition no longer holds.
				if (accTimes >= 50 && PlayerPrefs.GetInt("ahgjh33d4xgjgr4f211", 0) == 0)
				{
					Social.ReportProgress((!isAndroid) ? "recklessdriver" : "ANDROID_ACHIEVEMENT_ID_RECKLESS_DRIVER", 100.0, delegate(bool success)
					{
						if (success)
						{
							PlayerPrefs.SetInt("ahgjh33d4xgjgr4f211", 1);
						}
					});
				}
				if (accTimes >= 100 && PlayerPrefs.GetInt("ahgjh33d4xgjgr4f21134xs", 0) == 0)
				{
					Social.ReportProgress((!isAndroid) ? "clumsydriver" : "ANDROID_ACHIEVEMENT_ID_CLUMSY_DRIVER", 100.0, delegate(bool success)
					{
						if (success)
						{
							PlayerPrefs.SetInt("ahgjh33d4xgjgr4f21134xs", 1);
						}
					});
				}
			}
		}
		else if (collision.relativeVelocity.magnitude > 3f)
		{
			// Only trailer hits above speed 3 count; a hit at speed 10 takes 0.01 off the saved
			// trailer value.
			Prefs.TrailerDamage -= collision.relativeVelocity.magnitude / 1000f;
			StartCoroutine(ShowCargoDamage());
		}
	}

	/// <summary>
	/// Same save as on pause and quit, so the count is written however the component stops.
	/// </summary>
	private void OnDisable()
	{
		if (checkAcc)
		{
			PlayerPrefs.SetInt("asdasakazaasdasdk3tim", accTimes);
		}
	}

	private void OnApplicationQuit()
	{
		if (checkAcc)
		{
			PlayerPrefs.SetInt("asdasakazaasdasdk3tim", accTimes);
		}
	}

	private void OnApplicationPause()
	{
		if (checkAcc)
		{
			PlayerPrefs.SetInt("asdasakazaasdasdk3tim", accTimes);
		}
	}

	private void ShowEngineMessage()
	{
		if (!damage.transform.parent.Find("Wreck").gameObject.activeSelf)
		{
			Transform message = damage.transform.parent.Find("Message");
			message.Find("Image/Text").GetComponent<Text>().text = "Engine needs to be repaired!";
			message.gameObject.SetActive(true);
			StartCoroutine(_ShowEngineMessage());
			messageShown = true;
		}
	}

	private IEnumerator _ShowEngineMessage()
	{
		yield return new WaitForSeconds(10f);
		GameObject.Find("UI/DashBoard/TruckDamage/Message").gameObject.SetActive(false);
		messageShown = false;
	}

	/// <summary>
	/// Ends the drive: shows an interstitial, replaces the warning with the wreck panel, stops the
	/// engine if running and flags the dashboard.
	/// </summary>
	private void Wreck()
	{
		CytarenSdk.Instance.ShowInterstitial();
		GameObject.Find("UI/DashBoard/TruckDamage/Message").gameObject.SetActive(false);
		damage.transform.parent.Find("Wreck").gameObject.SetActive(true);
		if (Object.FindObjectOfType<RCC_CarControllerV3>().engineRunning)
		{
			Object.FindObjectOfType<RCC_CarControllerV3>().KillOrStartEngine(false);
		}
		GameObject.Find("UI/DashBoard").GetComponent<DashboardButtons>().isWreckOrFuelOut = true;
	}

	/// <summary>
	/// Ends the cooldown started in OnCollisionEnter, letting the next collision count.
	/// </summary>
	private IEnumerator LastDamage()
	{
		yield return new WaitForSeconds(3f);
		getDamage = true;
	}

	/// <summary>
	/// Shows the cargo damage panel in place of the current job for three seconds, then restores
	/// the job panel.
	/// </summary>
	private IEnumerator ShowCargoDamage()
	{
		GameObject.Find("UI/DashBoard/BottomBg").transform.Find("CargoDamage").gameObject.SetActive(true);
		GameObject.Find("UI/DashBoard/BottomBg").transform.Find("CurrentJob").gameObject.SetActive(false);
		yield return new WaitForSeconds(3f);
		GameObject.Find("UI/DashBoard/BottomBg").transform.Find("CargoDamage").gameObject.SetActive(false);
		GameObject.Find("UI/DashBoard/BottomBg").transform.Find("CurrentJob").gameObject.SetActive(true);
	}
}

/*
 * Fetches an advertisement from a server and shows it through the AdPopup on the same GameObject.
 * Start hides the popup, keeps the object across scene loads and picks a product id: 32 for lite
 * builds, 31 otherwise. It then loads an ad with the stored SBID, or first registers the device to
 * obtain one. LoadAd reads the ad fields and LoadImage downloads the picture before sending
 * ShowAd. The yes/no handlers hide the popup and report the answer, and yes also opens the ad
 * link. All server replies are '#'-separated text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MarketingManager : MonoBehaviour
{
	public int productID;

	public int SBID;

	public string imageNumber;

	public string adText;

	public string adLink;

	public string adTitle;

	public Texture adImage;

	public string imagePath;

	public bool displayAD;

	public virtual IEnumerator Start()
	{
		SendMessage("HideAd");
		DontDestroyOnLoad(gameObject);
		yield return new WaitForEndOfFrame();
		if (PlayerData.lite)
		{
			productID = 32;
		}
		else
		{
			productID = 31;
		}
		// SBID defaults to 0 when nothing is saved, which sends a first run to LogUser instead of
		// LoadAd.
		SBID = PlayerPrefs.GetInt("SBID", 0);
		if (SBID > 0)
		{
			StartCoroutine_Auto(LoadAd());
		}
		else
		{
			StartCoroutine_Auto(LogUser());
		}
	}

	public virtual IEnumerator LogUser()
	{
		string udid = iPhoneSettings.uniqueIdentifier;
		Debug.Log(udid.ToString());
		string url = "http://www.adserver.example/AdManager/LogUser.php";
		WWWForm form = new WWWForm();
		int userType = default(int);
		// Screens exactly 1024 pixels wide report user type 2, and all others report 1.
		if (Screen.width == 1024)
		{
			userType = 2;
		}
		else
		{
			userType = 1;
		}
		form.AddField("UserType", userType);
		form.AddField("ID", udid);
		form.AddField("GameID", productID);
		WWW download = new WWW(url, form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", download.error));
			yield break;
		}
		string textData = download.text;
		string[] splitStrings = textData.Split("#"[0]);
		// Only the second field is used, so a reply "ok#57" saves SBID 57. No ad is loaded in this
		// run; the saved id is used on a later Start.
		if (splitStrings.Length > 1)
		{
			SBID = UnityBuiltins.parseInt(splitStrings[1]);
			PlayerPrefs.SetInt("SBID", SBID);
			PlayerPrefs.Save();
		}
	}

	public virtual IEnumerator LoadAd()
	{
		string url = "http://www.adserver.example/AdManager/GetAd.php";
		WWWForm form = new WWWForm();
		form.AddField("QueryType", 1);
		form.AddField("ID", SBID);
		form.AddField("GameID", productID);
		WWW download = new WWW(url, form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", download.error));
			yield break;
		}
		string adData = download.text;
		string[] splitStrings = adData.Split("#"[0]);
		// At least six fields are needed, with indices 1 to 3 holding the link, text and title.
		// The image is fetched only when a seventh field (index 6) gives its number.
		if (splitStrings.Length > 5)
		{
			adLink = splitStrings[1];
			adText = splitStrings[2];
			adTitle = splitStrings[3];
			if (splitStrings.Length > 6)
			{
				imageNumber = splitStrings[6];
				StartCoroutine_Auto(LoadImage());
			}
		}
	}

	public virtual IEnumerator LoadImage()
	{
		imagePath = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://www.adserver.example/AdManager/Advertisments/AdForAdID", imageNumber), ".png");
		WWW www = new WWW(imagePath);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", www.error));
			yield break;
		}
		// Within this class, ShowAd is sent only after the texture has arrived.
		adImage = www.texture;
		SendMessage("ShowAd");
	}

	public virtual void OnGUI()
	{
		if (displayAD)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), adImage);
		}
	}

	public virtual void AddClickYES()
	{
		Application.OpenURL(adLink);
		SendMessage("HideAd");
		// Response 2 means yes and 1 means no. RespondToAd only logs errors and otherwise ignores
		// the reply.
		StartCoroutine_Auto(RespondToAd(2));
	}

	public virtual void AddClickNO()
	{
		SendMessage("HideAd");
		StartCoroutine_Auto(RespondToAd(1));
	}

	public virtual IEnumerator RespondToAd(int response)
	{
		string url = "http://www.adserver.example/AdManager/RespondToAd.php";
		WWWForm form = new WWWForm();
		form.AddField("QueryType", 1);
		form.AddField("ID", SBID);
		form.AddField("GameID", productID);
		form.AddField("Response", response);
		WWW download = new WWW(url, form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", download.error));
			yield break;
		}
	}

	public virtual void Main()
	{
	}
}

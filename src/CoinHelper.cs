/*
 * Controls which shop offer objects under this layout are shown. It chooses between two offer sets
 * by the static showOldInapps flag and the special offer timer. OnEnable hides the unused set,
 * registers the static current instance and fits the layout. Update re-applies NoPromo while no
 * time is left and re-fits the layout every waitTime seconds. OnEnableCheckRaspored picks the
 * video or no-internet state from the purchase flag, network reachability and ad readiness, then
 * finishes with ActivatePromo or NoPromo.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinHelper : MonoBehaviour
{
	private float timer;
	public float waitTime = 0.5f;
	public GameObject[] shopOffers;
	public bool offer_2;
	public static CoinHelper current;
	public static bool showOldInapps;
	public GameObject dividers;
	private bool showVideo;

	private void OnEnable()
	{
		// The old set uses indices 7 to 11, and the other set uses 1, 2, 3, 4 and 6. Indices 0 and
		// 5 are handled separately.
		if (CoinHelper.showOldInapps)
		{
			shopOffers[1].SetActive(false);
			shopOffers[6].SetActive(false);
			shopOffers[2].SetActive(false);
			shopOffers[3].SetActive(false);
			shopOffers[4].SetActive(false);
		}
		else
		{
			shopOffers[7].SetActive(false);
			shopOffers[8].SetActive(false);
			shopOffers[9].SetActive(false);
			shopOffers[10].SetActive(false);
			shopOffers[11].SetActive(false);
		}
		CoinHelper.current = this;
		CheckRasporedPC();
	}

	private void Update()
	{
		// While showTimeLeft is false, NoPromo runs every frame, so promo objects shown elsewhere
		// are hidden again on the next frame.
		if (!SpecialOfferTimer.instance.showTimeLeft)
		{
			NoPromo();
		}
		// With waitTime 0.5 and frames of 0.016 s, the timer passes 0.5 after 32 frames (0.512),
		// and the layout check runs and resets the timer to zero.
		this.timer += Time.deltaTime;
		if (this.timer > waitTime)
		{
			CheckRasporedPC();
			this.timer = 0f;
		}
	}

	private void CheckRasporedPC()
	{
		// Index 5 is hidden before counting, so it never adds to the total.
		shopOffers[5].SetActive(false);
		// Counts every active child of this transform, not only shopOffers. For example, 4 active
		// children turn on scrolling on the grandparent ScrollRect and show the dividers with 45.6
		// spacing; 3 or fewer turn scrolling off and use 105 spacing.
		if (GetActiveObjNumber() > 3)
		{
			transform.parent.parent.GetComponent<ScrollRect>().enabled = true;
			GetComponent<HorizontalLayoutGroup>().spacing = 45.6f;
			dividers.SetActive(true);
			return;
		}
		transform.parent.parent.GetComponent<ScrollRect>().enabled = false;
		GetComponent<HorizontalLayoutGroup>().spacing = 105f;
		dividers.SetActive(false);
	}

	private int GetActiveObjNumber()
	{
		int activeCount = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			// activeSelf ignores the parents' state, so a child is counted even while this object
			// is inactive.
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				activeCount++;
			}
		}
		return activeCount;
	}

	public void OnEnableCheckRaspored()
	{
		// flag stays true only when noAdsMode is off and no package was bought. It later decides
		// whether the ScrollRect is enabled.
		bool flag = true;
		if (CommunicationController.noAdsMode || PlayerPrefs.GetInt("package_bought") != 0)
		{
			flag = false;
		}
		shopOffers[5].SetActive(false);
		// When a package was bought or there is no network, offer 0 and child 15 of the fourth
		// ancestor are hidden in both inner branches.
		if (PlayerPrefs.GetInt("package_bought") != 0 || Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (SpecialOfferTimer.instance.showTimeLeft)
			{
				showVideo = false;
				transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
				shopOffers[0].SetActive(false);
			}
			else
			{
				// showVideo lets this no-internet branch run only once until another branch clears
				// it. A repeat call returns early and also skips the promo step at the end.
				if (showVideo)
				{
					return;
				}
				showVideo = true;
				shopOffers[0].SetActive(false);
				transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
				base.GetComponent<OnEnableOnDisable>().NoInternetShop();
			}
		}
		else if (VideoController.videoController.AreVideoAdsReady())
		{
			// When ads are ready, child 15 is shown instead, and showVideo is cleared so that a
			// later call without ads runs the no-internet setup again.
			showVideo = false;
			shopOffers[0].SetActive(false);
			transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(true);
		}
		else
		{
			shopOffers[0].SetActive(false);
			if (showVideo)
			{
				return;
			}
			showVideo = true;
			if (!SpecialOfferTimer.instance.showTimeLeft)
			{
				// With no promo time left, the layout is also moved to x = 0 before the
				// no-internet state is applied.
				transform.position = new Vector3(0f, transform.position.y, transform.position.z);
				transform.parent.parent.GetComponent<ScrollRect>().enabled = flag;
				transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
				base.GetComponent<OnEnableOnDisable>().NoInternetShop();
			}
			else
			{
				transform.parent.parent.GetComponent<ScrollRect>().enabled = flag;
				transform.parent.parent.parent.parent.GetChild(15).gameObject.SetActive(false);
				base.GetComponent<OnEnableOnDisable>().NoInternetShop();
			}
		}
		// Every path that does not return early reaches this step.
		if (!SpecialOfferTimer.instance.showTimeLeft)
		{
			NoPromo();
			return;
		}
		ActivatePromo();
	}

	public void ActivatePromo()
	{
		// For the old set, current_offer 1 shows 7, 9 and 11 and hides 10; 2 hands off to
		// DoubleCoinsPromo; any other value changes nothing.
		if (CoinHelper.showOldInapps)
		{
			if (PlayerPrefs.GetInt("current_offer") == 1)
			{
				shopOffers[7].SetActive(true);
				shopOffers[9].SetActive(true);
				shopOffers[10].SetActive(false);
				shopOffers[11].SetActive(true);
				return;
			}
			if (PlayerPrefs.GetInt("current_offer") == 2)
			{
				DoubleCoinsPromo();
			}
		}
		else if (CommunicationController.specialOffer == 3000)
		{
			// specialOffer 3000 shows 1, 2 and 3; 20000 shows 6, 3 and 4. Any other value leaves
			// the new set as it is.
			shopOffers[1].SetActive(true);
			shopOffers[6].SetActive(false);
			shopOffers[2].SetActive(true);
			shopOffers[3].SetActive(true);
			shopOffers[4].SetActive(false);
		}
		else if (CommunicationController.specialOffer == 20000)
		{
			shopOffers[1].SetActive(false);
			shopOffers[6].SetActive(true);
			shopOffers[2].SetActive(false);
			shopOffers[3].SetActive(true);
			shopOffers[4].SetActive(true);
		}
	}

	public void DoubleCoinsPromo()
	{
		// Does nothing unless the old set is in use.
		if (CoinHelper.showOldInapps)
		{
			shopOffers[7].SetActive(false);
			shopOffers[8].SetActive(true);
			shopOffers[9].SetActive(false);
			shopOffers[10].SetActive(true);
			shopOffers[11].SetActive(true);
		}
	}

	public void NoPromo()
	{
		// Each no-promo layout shows three fixed offers: 9, 10 and 11 for the old set, or 2, 3 and
		// 4 for the new set.
		if (CoinHelper.showOldInapps)
		{
			shopOffers[7].SetActive(false);
			shopOffers[8].SetActive(false);
			shopOffers[9].SetActive(true);
			shopOffers[10].SetActive(true);
			shopOffers[11].SetActive(true);
			return;
		}
		shopOffers[1].SetActive(false);
		shopOffers[6].SetActive(false);
		shopOffers[2].SetActive(true);
		shopOffers[3].SetActive(true);
		shopOffers[4].SetActive(true);
	}
}

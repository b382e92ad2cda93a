/*
 * Builds and drives a truck delivery job board in Unity's UI. SetList opens the jobs panel and,
 * when the city has changed, asks RefreshList to turn the current city's destinations into Job
 * records with random eligible trailers and rewards, then into cloned list entries. Clicking an
 * entry calls ShowJob to highlight it and its route. GetJob checks level and trailer ownership,
 * asks for confirmation, then writes the job into Prefs. SetCurrentJobMenu and Update redraw the
 * active job on the orbit map, and CancelJob undoes the job for a penalty. Every piece locates its
 * UI by fixed hierarchy paths, so those object names must exist.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JobList : MonoBehaviour
{
    /// <summary>
    /// One offer in the list. JobID is 1-based and unique within a refresh, Name is the trailer
    /// name used for the ownership check, and Reward is the total payout.
    /// </summary>
    [Serializable]
    public class Job
    {
        public string Name;
        public int JobID;
        public int RequiredLevel;
        public string From;
        public string To;
        public float Reward;
        public int Km;
        public string Load;
        public Sprite TrailerSprite;

    }
    /// <summary>
    /// Offers from the last RefreshList. GetJobByID searches this, so IDs from clicks only resolve
    /// until the next refresh clears it.
    /// </summary>
    List<Job> jobs = new List<Job>();
    /// <summary>
    /// Template entry, cloned under the scroll content and activated once per job.
    /// </summary>
    public GameObject sampleJob;
    /// <summary>
    /// Trailer catalogue copied from the garage's TruckList in SetList. Empty until then, so
    /// RefreshList depends on SetList running first.
    /// </summary>
    TruckList.Truck[] trailers = new TruckList.Truck[0];
    /// <summary>
    /// Seconds left on the refresh lock overlay. It counts down from 3 and resets to 3 when it
    /// reaches zero.
    /// </summary>
    int wfs = 3;
    /// <summary>
    /// Number of completed RefreshList calls. Only a value of zero skips the lock overlay.
    /// </summary>
    [HideInInspector] public int refreshedTime = 0;
    /// <summary>
    /// Waits on real time, not scaled time, so the delay still runs when Time.timeScale is 0. It
    /// yields one frame at a time until the deadline passes.
    /// </summary>
    public static IEnumerator WaitForRealTime(float delay)
    {
        float pauseEndTime = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
    }
    /// <summary>
    /// One-second tick of the lock countdown. It reschedules itself until wfs reaches 0, then hides
    /// the overlay and restores the "3" label and counter for the next lock. Three ticks take about
    /// three real seconds.
    /// </summary>
    IEnumerator SetBlock()
    {
        yield return StartCoroutine(WaitForRealTime(1f));
        wfs--;
        transform.Find("Jobs/Header/Block/Text").GetComponent<Text>().text = wfs.ToString();
        if (wfs == 0)
        {
            transform.Find("Jobs/Header/Block").gameObject.SetActive(false);
            transform.Find("Jobs/Header/Block/Text").GetComponent<Text>().text = "3";
            wfs = 3;
        }
        else
        {
            StartCoroutine(SetBlock());
        }

    }
    /// <summary>
    /// Builds the offers from the SetCity component of the current city's object, one per
    /// destination, then draws them. It returns early with no city, leaving the old list.
    /// </summary>
    public void RefreshList()
    {
        if (Prefs.CurrentCity == string.Empty)
        {
            return;
        }
        int i = 1;
        float m = -175;
        int level = Prefs.Level;
        jobs.Clear();
        string From = Prefs.CurrentCity;

        SetCity.Job[] toCities = GameObject.Find("Areas/Cities/" + Prefs.CurrentCity).GetComponent<SetCity>().jobs;



        List<int> listedNums = new List<int>();
        int trailerCount = 0;
        // Counts trailers at or below the player's level. Indices 0 to trailerCount-1 are then
        // picked directly from the trailers array.
        foreach (var trailer in trailers)
        {
            if (level >= trailer.Level)
            {
                trailerCount++;

            }
        }

        // Runs Length+1 times because the job loop below reads listedNums from index 1. For
        // example, 3 destinations give 4 picks, and only indices 1 to 3 are used.
        for (int j = 0; j <= toCities.Length; j++)
        {


            // The integer overload of Random.Range excludes its max, so p stays below
            // trailerCount.
            int p = UnityEngine.Random.Range(0, trailerCount);
            int lastrandom = 0;
            while (listedNums.Contains(p)) //look if we already got the number
            {
                //if we already got all numbers from min to max the loop will never stop and will crash the application
                p = UnityEngine.Random.Range(0, trailerCount); //pick another random number
                lastrandom++;
                if (lastrandom > 10) //if it tried this more than 10 times just stop!
                {
                    break;
                }
            }
            // The pick is added even after the retries give up, so trailers repeat when there are
            // fewer eligible trailers than destinations.
            listedNums.Add(p);

        }


        // Fisher-Yates shuffle of the destination order. The array is the SetCity component's own,
        // so the new order stays there for later refreshes.
        int n = toCities.Length;
        System.Random rng = new System.Random();
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            SetCity.Job value = toCities[k];
            toCities[k] = toCities[n];
            toCities[n] = value;
        }
        int id = 1;
        foreach (var item in toCities)
        {

            // IDs start at 1 because Prefs.Job.JobID 0 means no active job in CancelJob and
            // SetCurrentJobMenu.
            TruckList.Truck t = trailers[listedNums[id]];
            // Reward scales with distance and trailer level. For example, 100 km at a factor of 10
            // gives 1000, and trailer level 5 adds 1000*5/50 = 100, for 1100.
            float reward = (item.Km) * (UnityEngine.Random.Range(8f, 12.1f));
            reward += reward * (t.Level / 50f);
            jobs.Add(new Job
            {
                To = item.City.ToString(),
                From = From,
                JobID = id,
                Km = item.Km,
                RequiredLevel = t.Level,
                Reward = reward,
                Name = t.Name,
                Load = t.Load,
                TrailerSprite = t.Image
            });
            id++;
        }

        // Entries are stacked manually. The y position starts at -175 and drops 168 per entry, so
        // four jobs sit at -175, -343, -511 and -679.
        foreach (var job in jobs)
        {
            var go = Instantiate(sampleJob, transform.Find("Jobs/ScrollView/Viewport/Content"));
            go.SetActive(true);
            go.name = "Job" + job.JobID;
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(25, m);
            go.transform.Find("Header/Text").GetComponent<Text>().text = "To " + job.To;
            go.transform.Find("Reward/Value").GetComponent<Text>().text = TsTools.MoneyStr(job.Reward);
            go.transform.Find("Distance/Value").GetComponent<Text>().text = job.Km + " KM";
            go.transform.Find("Load/Value").GetComponent<Text>().text = job.Load;
            // Per-kilometre pay, shown with the second MoneyStr argument set. The same ratio
            // appears as KMP once the job is taken.
            go.transform.Find("Rating").GetComponent<Text>().text = TsTools.MoneyStr(job.Reward / job.Km, true) + " / KM";
            if (level >= job.RequiredLevel)
            {
                go.transform.Find("Lvl").gameObject.SetActive(false);
            }
            else
            {
                go.transform.Find("Lvl/Text").GetComponent<Text>().text = "Lvl " + job.RequiredLevel;
            }
            // The green Ok mark replaces NotOk only when both the level and the trailer purchase
            // are met. Otherwise the template's default state remains.
            if (level >= job.RequiredLevel && Prefs.GetTruckBought(job.Name))
            {
                go.transform.Find("IsOk/Ok").gameObject.SetActive(true);
                go.transform.Find("IsOk/NotOk").gameObject.SetActive(false);
            }
            go.transform.Find("Trailer").GetComponent<Image>().sprite = job.TrailerSprite;
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            // The lambda captures the loop's own job, so each button opens its own offer.
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                ShowJob(job.JobID);
            });
            i += 1;
            m += -168;
        }
        // Content height allows 170 per entry, so four entries give 680, enough to scroll to the
        // last one.
        transform.Find("Jobs/ScrollView/Viewport/Content").GetComponent<RectTransform>().sizeDelta = new Vector2(1, (i-1) * 170);
        CancelSelection();
        if (refreshedTime != 0)//we dont want to block list at start
        {
            // The countdown and overlay start together. RefreshList is only called from SetList,
            // so the list cannot be rebuilt during the lock unless the city changes.
            StartCoroutine(SetBlock());
            transform.Find("Jobs/Header/Block").gameObject.SetActive(true);
        }
        refreshedTime++;
    }
    /// <summary>
    /// Cleared on the first SetList and never set back in this class. After that, only a city
    /// change rebuilds the list.
    /// </summary>
    private bool canRefresh = true;
    /// <summary>
    /// City the list was last built for. It is only updated when a city is set.
    /// </summary>
    string city = string.Empty;
    /// <summary>
    /// Opens the jobs panel scrolled to the top, hiding Company and Panel. If the list is stale, it
    /// destroys the old entries (removed at frame end, after the new ones are cloned) and loads
    /// trailers before refreshing. With no city it shows the GoToCity prompt instead.
    /// </summary>
    public void SetList()
    {
        transform.Find("Jobs").gameObject.SetActive(true);
        transform.Find("Jobs/ScrollView/Viewport/Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        transform.Find("Company").gameObject.SetActive(false);
        transform.Find("Panel").gameObject.SetActive(false);
        if (!canRefresh && city == Prefs.CurrentCity)
        {
            return;
        }
        canRefresh = false;
        foreach (Transform item in transform.Find("Jobs/ScrollView/Viewport/Content"))
        {
            Destroy(item.gameObject);
        }
        trailers = transform.parent.Find("Garage/Garage").GetComponent<TruckList>().Trailers;

        if (Prefs.CurrentCity != string.Empty)
        {
            transform.Find("Jobs").transform.Find("GoToCity").gameObject.SetActive(false);
            city = Prefs.CurrentCity;
            RefreshList();
        }
        else
        {
            transform.Find("Jobs").transform.Find("GoToCity").gameObject.SetActive(true);
        }

    }
    Vector3 newTracPos = new Vector3();
    /// <summary>
    /// Selects an offer. It highlights its entry by toggling entry Image components, shows the
    /// route object whose name contains both city names, marks the destination pin, and arms the
    /// GetJob button for this ID.
    /// </summary>
    void ShowJob(int JobID, bool sure = false)
    {
        Job j = GetJobByID(JobID);
        string t = j.To;
        string f = j.From;
        foreach (Transform item in transform.Find("Jobs/ScrollView/Viewport/Content").transform)
        {
            item.GetComponent<Image>().enabled = false;
        }
        transform.Find("Jobs/ScrollView/Viewport/Content/Job"+JobID).GetComponent<Image>().enabled = true;
        foreach (Transform nav in GameObject.Find("Assets/MenuNavigation/Navs").transform)
        {
            if (nav.name.Contains(t) && nav.name.Contains(f))
            {
                nav.gameObject.SetActive(true);
            }
            else
            {
                nav.gameObject.SetActive(false);
            }
        }
        foreach (Transform item in GameObject.Find("Assets/MenuNavigation/Canvas/Pins").transform)
        {
            item.transform.Find("To").gameObject.SetActive(false);
            item.transform.Find("Image").gameObject.SetActive(true);
        }
        GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + t+"/To").gameObject.SetActive(true);
        GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + t + "/Image").gameObject.SetActive(false);
        transform.Find("Jobs/GetJob/Button").GetComponent<Button>().interactable = true;
        transform.Find("Jobs/GetJob/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("Jobs/GetJob/Button").GetComponent<Button>().onClick.AddListener(()=> {
            GetJob(j.JobID);
        });
    }
    /// <summary>
    /// Undoes any ShowJob selection: it disables and unbinds GetJob, hides all routes, restores all
    /// pins and removes entry highlights.
    /// </summary>
    public void CancelSelection()
    {
        transform.Find("Jobs/GetJob/Button").GetComponent<Button>().interactable = false;
        transform.Find("Jobs/GetJob/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        foreach (Transform nav in GameObject.Find("Assets/MenuNavigation/Navs").transform)
        {
            nav.gameObject.SetActive(false);
        }
        foreach (Transform item in GameObject.Find("Assets/MenuNavigation/Canvas/Pins").transform)
        {
            item.transform.Find("To").gameObject.SetActive(false);
            item.transform.Find("Image").gameObject.SetActive(true);
        }
        foreach (Transform item in transform.Find("Jobs/ScrollView/Viewport/Content"))
        {
            item.GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Offer last passed to GetJob, kept so GetJobFromAd can accept it after an ad.
    /// </summary>
    int lastJobID = 0;
    /// <summary>
    /// Accepts an offer in two steps. Without sure, an eligible offer only opens the confirmation,
    /// whose Yes button calls back with sure true. isRewarded skips the level and trailer checks.
    /// Ineligible offers show the reason and the ad option instead.
    /// </summary>
    void GetJob(int JobID, bool sure = false, bool isRewarded = false)
    {
        Job j = GetJobByID(JobID);
        lastJobID = JobID;
        bool reqLvlQ = Prefs.Level >= j.RequiredLevel;
        bool reqTrlQ = Prefs.GetTruckBought(j.Name);
        if ((reqLvlQ && reqTrlQ)||isRewarded)
        {
            if (!sure)
            {
                transform.Find("Jobs/Warn").gameObject.SetActive(true);
                transform.Find("Jobs/Warn/Sure").gameObject.SetActive(true);
                transform.Find("Jobs/Warn/NotOk").gameObject.SetActive(false);
                transform.Find("Jobs/Warn/Sure/Yes").GetComponent<Button>().onClick.RemoveAllListeners();
                transform.Find("Jobs/Warn/Sure/Yes").GetComponent<Button>().onClick.AddListener(() =>
                {
                    GetJob(j.JobID, true);
                });
            }
            else
            {
                // JobID is set before SetCurrentJobMenu, which shows the current job only when
                // this is non-zero.
                Prefs.Job.JobID = JobID;
                transform.Find("Jobs/Warn").gameObject.SetActive(false);
                transform.Find("Jobs").gameObject.SetActive(false);
                transform.Find("Panel").gameObject.SetActive(true);
                Prefs.Job.Name= j.Name;
                Prefs.Job.From= j.From;
                Prefs.Job.To = j.To;
                Prefs.Job.Km = j.Km;
                Prefs.Job.Reward = j.Reward;

                // The acceptance time is stored as the day-cycle ticks of the scene's TOD_Sky.
                Prefs.Job.Time = FindObjectOfType<TOD_Sky>().Cycle.Ticks;
                Prefs.IsTrailerContacted = false;
                Camera.main.GetComponent<Init>().SpawnTrailer();
                Camera.main.GetComponent<Init>().SetNavigation(true, false);
                SetCurrentJobMenu();
                // Hides the job board trigger at the city's repair point while a job is active.
                // CancelJob shows it again.
                GameObject.Find("Map").transform.Find("Cities/" + Prefs.CurrentCity + "/" + Prefs.CurrentCity + "Repair/Jobs").gameObject.SetActive(false);
            }
        }
        else
        {
            if (!reqLvlQ && !reqTrlQ)
            {
                transform.Find("Jobs/Warn/NotOk/Text").GetComponent<Text>().text = "You need to be Level " + j.RequiredLevel + " and a trailer suitable for this job \r\n\r\n <color=green>You can watch an ad to unlock trailer once for free</color>";
            }
            else if(!reqLvlQ&&reqTrlQ)
            {
                transform.Find("Jobs/Warn/NotOk/Text").GetComponent<Text>().text = "You need to be Level " + j.RequiredLevel + " to get this job \r\n\r\n <color=green>You can watch an ad to unlock trailer once for free</color>";
            }
            else if (!reqTrlQ)
            {
                transform.Find("Jobs/Warn/NotOk/Text").GetComponent<Text>().text = "You don't own a trailer suitable for this job, you can buy this trailer from garage \r\n\r\n <color=green>You can watch an ad to unlock trailer once for free</color>";
            }
            transform.Find("Jobs/Warn/NotOk/Ad/Text").GetComponent<Text>().text = "Watch An Ad";
            transform.Find("Jobs/Warn/NotOk/Ad").GetComponent<Button>().interactable = true;
            transform.Find("Jobs/Warn").gameObject.SetActive(true);
            transform.Find("Jobs/Warn/NotOk").gameObject.SetActive(true);
            transform.Find("Jobs/Warn/Sure").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Abandons the active job. It zeroes JobID, removes the trailer, charges a fifth of the reward
    /// (1100 costs 220), and refreshes the balance and dashboard. It clears the delivery spot at
    /// the destination, which Prefs.Job.To still names, and restores the no-job map.
    /// </summary>
    public void CancelJob()
    {
        FindObjectOfType<RCC_CarControllerV3>().transform.Find("Static").gameObject.SetActive(true);
        Prefs.Job.JobID = 0;
        Destroy(GameObject.FindWithTag("Trailer"));
        Prefs.Money -= Prefs.Job.Reward / 5;
        transform.Find("Panel/Profile/Panel/Balance").GetComponent<Text>().text = TsTools.MoneyStr(Prefs.Money);
        Prefs.IsTrailerContacted = false;
        GameObject.Find("UI/DashBoard").GetComponent<RCC_DashboardInputs>().SetLabels();
        if (GameObject.Find("Truck/Arrow"))
        {
            GameObject.Find("Truck/Arrow").gameObject.SetActive(false);
        }
        Camera.main.GetComponent<VehicleCameraController>().mouseOrbit.SetTrailer();
        SetCurrentJobMenu();
        Destroy(GameObject.Find("Areas/DeliverAreas/" + Prefs.Job.To + "/ParkSpot(Clone)"));
        // Resets damage so the panel formula 100-floor(damage*100) reads 0 for the next job.
        Prefs.TrailerDamage = 1;
        Camera.main.GetComponent<Init>().FinishJob();
        if (Prefs.CurrentCity != string.Empty)
        {
            GameObject.Find("Map").transform.Find("Cities/" + Prefs.CurrentCity + "/" + Prefs.CurrentCity + "Repair/Jobs").gameObject.SetActive(true);
        }
        Resources.UnloadUnusedAssets();
    }
    public void WatchAd()
    {
        RewardedAdsManager RVManager = GameObject.Find("Assets/Ads/RewardedVideo").GetComponent<RewardedAdsManager>();
        // The type tells the shared rewarded-ad manager which reward to grant. It is set before
        // ShowAd.
        RVManager.type = "GetJob";
        RVManager.ShowAd();
    }
    /// <summary>
    /// With true, it accepts lastJobID at once, skipping both the checks and the confirmation. With
    /// false, it swaps the warning for the JobFromAd panel.
    /// </summary>
    public void GetJobFromAd(bool getJobNow)
    {
        if (getJobNow)
        {
            transform.Find("Jobs/JobFromAd").gameObject.SetActive(false);
            GetJob(this.lastJobID, true, true);
        }
        else
        {
            transform.Find("Jobs/Warn").gameObject.SetActive(false);
            transform.Find("Jobs/JobFromAd").gameObject.SetActive(true);
        }
    }
    SplineController sc;
    /// <summary>
    /// Fraction along the route spline fed to the tractor each frame while _update is set.
    /// </summary>
    float pos = 0f;

    OrbitMap orbitNav;
    Transform tractor;
    /// <summary>
    /// Tractor position when SetCurrentJobMenu hid it. Update compares against it to detect the
    /// move.
    /// </summary>
    Vector3 tracPos;
    bool isDirectionCorrect = false;
    /// <summary>
    /// Set by SetCurrentJobMenu for an active job, and cleared by Update once the tractor has
    /// moved.
    /// </summary>
    bool _update = false;
    private void Awake()
    {
        sc = GameObject.Find("Assets").transform.Find("MenuNavigation/Tractor").GetComponent<SplineController>();
        tractor = GameObject.Find("Assets").transform.Find("MenuNavigation/Tractor").transform;
    }
    /// <summary>
    /// Redraws the map and current-job panel from Prefs. With no job it centres on the current city
    /// pin. Otherwise it picks the route, centres on the midpoint of both pins, shows remaining
    /// distance and details, and arms Update to place the tractor.
    /// </summary>
    public void SetCurrentJobMenu()
    {
        // Unity's null check also catches a destroyed tractor, so the lookup from Awake is
        // repeated.
        if(tractor==null)
        {
            tractor = GameObject.Find("Assets").transform.Find("MenuNavigation/Tractor").transform;
            sc = tractor.GetComponent<SplineController>();
        }
        tractor.gameObject.SetActive(false);
        tracPos = tractor.transform.position;
        orbitNav = transform.Find("Nav/RawImage").GetComponent<OrbitMap>();
        orbitNav.distance = 70;
        orbitNav.m_orbitX = 1039;
        orbitNav.m_orbitY = -1065;
        foreach (Transform item in GameObject.Find("Assets/MenuNavigation/Canvas/Pins").transform)
        {
            item.transform.Find("To").gameObject.SetActive(false);
            item.transform.Find("Image").gameObject.SetActive(true);
            item.transform.Find("Image").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        if (Prefs.CurrentCity != string.Empty)
        {

            GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + Prefs.CurrentCity + "/Image").GetComponent<Image>().color = new Color32(83, 255, 0, 255);
        }

        if (Prefs.Job.JobID==0)
        {
            transform.Find("Panel/NoJob").gameObject.SetActive(true);
            transform.Find("Panel/CurrentJob").gameObject.SetActive(false);

            transform.Find("Panel/CurrentJob/Perc").GetComponent<Slider>().value = 0;
            transform.Find("Panel/CurrentJob/Perc/Fill Area/Fill/Km").gameObject.SetActive(false);
            GameObject.Find("Assets/MenuNavigation").transform.Find("Tractor").gameObject.SetActive(false);

            foreach (Transform nav in GameObject.Find("Assets/MenuNavigation/Navs").transform)
            {
                nav.gameObject.SetActive(false);
            }
            GameObject.Find("UI/DashBoard/BottomBg/CurrentJob").GetComponent<Text>().text = string.Empty;
            if(Prefs.CurrentCity != string.Empty)
            {
                // Map centre is the pin position offset by -17000 on x and -332 on z, the same
                // offsets used for the route midpoint below.
                orbitNav.m_orbitX = GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + Prefs.CurrentCity).transform.position.x-17000;
                orbitNav.m_orbitY = GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + Prefs.CurrentCity).transform.position.z- 332;
                orbitNav.distance = 50;
            }
        }
        else
        {
            string t = Prefs.Job.To;
            string f = Prefs.Job.From;
            CurvySpline cs = null;
            isDirectionCorrect = false;
            foreach (Transform nav in GameObject.Find("Assets/MenuNavigation/Navs").transform)
            {
                if (nav.name.Contains(t) && nav.name.Contains(f))
                {
                    nav.gameObject.SetActive(true);
                    cs = nav.GetComponent<CurvySpline>();
                    // A route named starting with the origin city runs forward. Otherwise the
                    // tractor faces backward and travels the spline in reverse.
                    if(nav.name.StartsWith(f))
                    {
                        isDirectionCorrect = true;
                    }
                }
                else
                {
                    nav.gameObject.SetActive(false);
                }
            }
            GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + t + "/To").gameObject.SetActive(true);
            GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + t + "/Image").gameObject.SetActive(false);
            sc.Spline = cs;

            Transform cityB = GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + t).transform;
            Transform cityA = GameObject.Find("Assets/MenuNavigation/Canvas/Pins/" + f ).transform;
            orbitNav.m_orbitX = (cityB.position.x+cityA.position.x)/2-17000;
            orbitNav.m_orbitY = (cityB.position.z + cityA.position.z) / 2 - 332;
            orbitNav.distance = 50;


                if(!isDirectionCorrect)
                {
                    sc.OrientationAxis = FluffyUnderware.Curvy.OrientationAxisEnum.Backward;
                }
                else
                {
                    sc.OrientationAxis = FluffyUnderware.Curvy.OrientationAxisEnum.Forward;
                }

            float km = Prefs.Job.Km;
            float yuzde = Camera.main.GetComponent<Init>()._navYuzde;
            // Remaining distance from the percentage covered. For example, 300 km at 40 gives
            // 300-120 = 180.
            float KMleft = Mathf.Floor(km -((km / 100) * yuzde));
            
            transform.Find("Panel/CurrentJob/Perc").GetComponent<Slider>().value = yuzde;
            transform.Find("Panel/CurrentJob/Perc/Fill Area/Fill/Km").GetComponent<Text>().text = KMleft+" KM";
            // Below 15 percent the fill bar hides its km label.
            if(yuzde<15)
            {
                transform.Find("Panel/CurrentJob/Perc/Fill Area/Fill/Km").gameObject.SetActive(false);
            }
            else
            {

                transform.Find("Panel/CurrentJob/Perc/Fill Area/Fill/Km").gameObject.SetActive(true);

            }
            // Converts progress into a spline fraction from the origin end. At 40 percent this is
            // 0.4 forward (|0-0.4|) or 0.6 reversed.
            pos = (isDirectionCorrect ? 0 : 1) - (yuzde / 100);
            if(pos<0)
            {
                pos = pos * (-1);
            }
            _update = true;
            transform.Find("Panel/NoJob").gameObject.SetActive(false);
            transform.Find("Panel/CurrentJob").gameObject.SetActive(true);
            foreach (var trailer in transform.parent.Find("Garage/Garage").GetComponent<TruckList>().Trailers)
            {
                if(trailer.Name==Prefs.Job.Name)
                {
                    transform.Find("Panel/CurrentJob/Trailer").GetComponent<Image>().sprite = trailer.Image;
                }
            }
            transform.Find("Panel/CurrentJob/Path").GetComponent<Text>().text = Prefs.Job.From+" to "+Prefs.Job.To;
            transform.Find("Panel/CurrentJob/Reward/Value").GetComponent<Text>().text = TsTools.MoneyStr(Prefs.Job.Reward);
            transform.Find("Panel/CurrentJob/Km/Value").GetComponent<Text>().text = Prefs.Job.Km + " KM";
            transform.Find("Panel/CurrentJob/CargoDamage/Value").GetComponent<Text>().text = "% "+(100-(Mathf.Floor(Prefs.TrailerDamage * 100)));
            transform.Find("Panel/CurrentJob/KMP/Value").GetComponent<Text>().text = "$ " + (int)(Prefs.Job.Reward / Prefs.Job.Km);
            transform.Find("Panel/CurrentJob/Warn/Sure/Text").GetComponent<Text>().text = "Do you want to Cancel Job \r\nfor a penalty of "+ TsTools.MoneyStr(Prefs.Job.Reward/5)+"?";
            GameObject.Find("UI/DashBoard/BottomBg/CurrentJob").GetComponent<Text>().text = "To: " + Prefs.Job.To + ", " + TsTools.MoneyStr(Prefs.Job.Reward);
        }
       
    }

    /// <summary>
    /// While armed, it reapplies pos as the controller's start position and nudges it by 0.00001 in
    /// the travel direction. It shows the tractor only after its position differs from the one
    /// recorded when it was hidden.
    /// </summary>
    void Update()
    {
        if (_update)
        {

            sc.InitialPosition = pos;
            if(isDirectionCorrect)
            {
                pos = pos + 0.00001f;
            }
            else
            {
                pos = pos - 0.00001f;
            }
            newTracPos = tractor.transform.position;
            if (newTracPos != tracPos)
            {
                tractor.gameObject.SetActive(true);
                _update = false;
            }
        }
    }
    /// <summary>
    /// Linear search of the current offers. It returns null for an ID not in the last refresh.
    /// </summary>
    Job GetJobByID(int ID)
    {
        foreach (Job J in jobs)
        {
            if (J.JobID == ID)
                return J;
        }

        return null;
    }
}

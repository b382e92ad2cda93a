/*
 * Drives a truck customisation screen that previews the current truck in a separate scene branch,
 * lets the player try colors and upgrade parts on it, keeps a running cost, and saves the choices
 * to Prefs when applied. SetTruck must run first, since it builds the preview truck that every
 * other method uses. The color and part handlers adjust the shared total and the per-slot price
 * fields. ApplyChanges charges that total and persists the selections. OnDisable restores the
 * reflection intensity that SetTruck changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckDetail : MonoBehaviour {

    /// <summary>
    /// Name of the truck the preview was last built for; SetTruck compares it with
    /// Prefs.CurrentTruck to decide whether to rebuild.
    /// </summary>
    string truckName = string.Empty;
    /// <summary>
    /// Pending color picks; empty means no pick, so ApplyChanges leaves the saved color unchanged.
    /// </summary>
    string selectedHeadColor = string.Empty;
    string selectedBottomColor = string.Empty;

    GameObject truck;

    /// <summary>
    /// Running cost of pending changes: 500 for each changed color plus TopPrice, MiddlePrice and
    /// BottomPrice. Every handler keeps it in step and then calls SetPrice.
    /// </summary>
    float total;

    /// <summary>
    /// Reflection intensity captured before SetTruck forces it to 1. It stays 0 if OnDisable runs
    /// before any SetTruck call.
    /// </summary>
    float refIntencity;

    /// <summary>
    /// Whether the 500 surcharge for each color is already counted, so repeated picks add it once.
    /// </summary>
    bool bottomPriceAdded;
    bool topPriceAdded;

    /// <summary>
    /// Selected part ids per slot, where 0 means none; InstiateItem sets them and RemoveSelection
    /// clears them.
    /// </summary>
    int selectedMiddle;
    int selectedBottom;
    int selectedTop;

    /// <summary>
    /// Unowned part prices currently counted in total, so a replaced or removed part can be
    /// subtracted again.
    /// </summary>
    float TopPrice = 0.0f;
    float MiddlePrice = 0.0f;
    float BottomPrice = 0.0f;

    /// <summary>
    /// Shows the preview branch, places its camera, and forces reflection intensity to 1 after
    /// saving the old value. Only when the current truck differs from the last one built does it
    /// rebuild the model, reapply saved colors and parts, and reset selections and prices.
    /// Otherwise the previous pending choices and total carry over. The owned/price labels are
    /// refreshed on every call.
    /// </summary>
    public void SetTruck()
    {
        GameObject.Find("Assets").transform.Find("TruckDetail").gameObject.SetActive(true);
        GameObject.Find("Assets/TruckDetail/Camera").GetComponent<Transform>().localPosition = new Vector3(-2630.355f, -13.8f, -15550.94f);
        GameObject.Find("Assets/TruckDetail/Camera").GetComponent<Transform>().localEulerAngles = new Vector3(0f, -180f, 0f);

        refIntencity = RenderSettings.reflectionIntensity;

        RenderSettings.reflectionIntensity = 1f;

        // On the first call truckName is empty, so the preview is always built once.
        if (this.truckName != Prefs.CurrentTruck)
        {
            // Previous preview trucks are Instantiate copies whose names contain "Clone"; removing
            // them keeps a single model under the branch.
            foreach (Transform child in GameObject.Find("Assets/TruckDetail").transform)
            {
                if (child.name.Contains("Clone"))
                {
                    Destroy(child.gameObject);
                }
            }

            this.truckName = Prefs.CurrentTruck;
            this.truck = Instantiate(Resources.Load("Truck/" + Prefs.CurrentTruck), GameObject.Find("Assets/TruckDetail").transform) as GameObject;

            // Physics, driving, damage, sound and camera parts are stripped so the model is
            // display-only inside the preview.
            this.truck.GetComponent<Rigidbody>().isKinematic = true;

            Destroy(this.truck.transform.Find("Wheel Colliders").gameObject);
            Destroy(this.truck.GetComponent<RCC_CarControllerV3>());
            Destroy(this.truck.GetComponent<TruckDamage>());
            Destroy(this.truck.GetComponent<Rigidbody>());


            Destroy(this.truck.transform.Find("PlayerTraffic").gameObject);

            Destroy(this.truck.transform.Find("Chassis/Head").Find("Interior").gameObject);
            Destroy(this.truck.transform.Find("Chassis").GetComponent<RCC_Chassis>());
            Destroy(this.truck.transform.Find("Chassis/Head").GetComponent<ConfigurableJoint>());
            Destroy(this.truck.transform.Find("Chassis/Head").GetComponent<Rigidbody>());
            Destroy(this.truck.transform.Find("Chassis/Shadow").gameObject);
            Destroy(this.truck.transform.Find("Sounds").gameObject);
            Destroy(this.truck.transform.Find("All Contact Particles").gameObject);
            Destroy(this.truck.transform.Find("All Audio Sources").gameObject);
            Destroy(this.truck.transform.Find("CameraPos").gameObject);
            Destroy(this.truck.transform.Find("Static").gameObject);
            Destroy(this.truck.transform.Find("COM").gameObject);
            
            this.truck.tag = "Untagged";

            // Every child goes to the Upgrade layer and loses its tag, keeping the preview apart
            // from anything that searches by tag or layer.
            int layer = LayerMask.NameToLayer("Upgrade");
            foreach (Transform trans in this.truck.GetComponentsInChildren<Transform>(true))
            {
                trans.gameObject.layer = layer;
                trans.tag = "Untagged";
            }

            // The orbit camera circles the new model.
            GameObject.Find("Assets/TruckDetail/Camera").GetComponent<MouseOrbit>().target = this.truck.transform;

        // Both color steps assign the same renderer's material, so the top-color step, running
        // second, is what remains shown. An empty bottom color leaves the material untouched,
        // while an empty top color falls back to the truck's default material.
        if (Prefs.TruckBottomColor != "Grey" && Prefs.TruckBottomColor != string.Empty)
        {
            Debug.Log(Prefs.TruckBottomColor);
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/" + Prefs.TruckBottomColor);
        }
        else if (Prefs.TruckBottomColor == "Grey")
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/Deafault/" + Prefs.CurrentTruck);
        }

        if (Prefs.TruckTopColor != "Grey" && Prefs.TruckTopColor != string.Empty)
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/" + Prefs.TruckTopColor);
        }
        else
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/Deafault/" + Prefs.CurrentTruck);
        }

        // Pending picks are cleared so the preview starts from the saved state.
        this.selectedBottomColor = string.Empty;
        this.selectedHeadColor = string.Empty;
        this.selectedMiddle = 0;
        this.selectedBottom = 0;
        this.selectedTop = 0;

        // Children named Remove and Close are buttons, not options, and have no Selected marker.
        foreach (Transform tr in this.transform.Find("Options/Top"))
        {
            if (tr.name != "Remove" && tr.name != "Close")
            {
                tr.Find("Selected").gameObject.SetActive(false);
            }
        }

        foreach (Transform tr in this.transform.Find("Options/Middle"))
        {
            if (tr.name != "Remove" && tr.name != "Close")
            {
                tr.Find("Selected").gameObject.SetActive(false);
            }
        }

        foreach (Transform tr in this.transform.Find("Options/Bottom"))
        {
            if (tr.name != "Remove" && tr.name != "Close")
            {
                tr.Find("Selected").gameObject.SetActive(false);
            }
        }

        // Saved parts are rebuilt through InstiateItem, which also marks them selected. Because
        // the selected ids now equal the saved ones, applying without changes keeps them.
        if(Prefs.TruckMiddleItem != 0)
        {
            InstiateItem(Prefs.TruckMiddleItem, "Middle");
        }

        if (Prefs.TruckBottomItem != 0)
        {
            InstiateItem(Prefs.TruckBottomItem, "Bottom");
        }

        if (Prefs.TruckTopItem != 0)
        {
            InstiateItem(Prefs.TruckTopItem, "Top");
        }




            // Prices reset to zero, so parts already saved are not charged again.
            this.bottomPriceAdded = false;
            this.topPriceAdded = false;
            this.TopPrice = 0;
            this.MiddlePrice = 0;
            this.BottomPrice = 0;
            this.total = 0;
            SetPrice();
        }


        // Option children other than Remove and Close must be named by an integer item id, because
        // int.Parse reads it to look up ownership for this truck.
        foreach (string type in new string[] { "Middle", "Bottom", "Top" })
        {
            foreach (Transform tr in this.transform.Find("Options/" + type))
            {
                if (tr.name != "Remove" && tr.name != "Close")
                {
                    bool isBought = false;

                    if (type == "Top")
                    {
                        isBought = Prefs.GetBoughtTopItem(truckName, int.Parse(tr.name));
                    }
                    else if (type == "Middle")
                    {
                        isBought = Prefs.GetBoughtMiddleItem(truckName, int.Parse(tr.name));
                    }
                    else
                    {
                        isBought = Prefs.GetBoughtBottomItem(truckName, int.Parse(tr.name));
                    }

                    tr.Find("Price").gameObject.SetActive(!isBought);
                    tr.Find("Owned").gameObject.SetActive(isBought);
                }
            }

        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refuses with the NoMoney panel, saving nothing, when the balance is below total. Otherwise
    /// it writes colors and parts to Prefs, marks picked parts as bought, deducts and records the
    /// spend, updates the balance label, and resets pending state before hiding the screen.
    /// </summary>
    public void ApplyChanges()
    {
        if (Prefs.Money < this.total)
        {
            this.transform.Find("NoMoney").gameObject.SetActive(true);
            return;
        }

        if (this.selectedBottomColor != string.Empty)
        {
            Debug.Log("this.selectedBottomColor != string.Empty");
            Prefs.TruckBottomColor = this.selectedBottomColor;
        }

        // The head color also becomes the display color.
        if (this.selectedHeadColor != string.Empty)
        {
            Debug.Log("selectedHeadColor != string.Empty");
            Prefs.TruckTopColor = this.selectedHeadColor;
            Prefs.DisplayColor = this.selectedHeadColor;
        }

        // A slot id of 0 clears the saved part, so a removal in the screen is persisted.
        if (this.selectedMiddle != 0)
        {
            Prefs.TruckMiddleItem = this.selectedMiddle;
            Prefs.SetBoughtMiddleItem(truckName, this.selectedMiddle);
        }
        else
        {
            Prefs.TruckMiddleItem = 0;
        }

        if (this.selectedBottom != 0)
        {
            Prefs.TruckBottomItem = this.selectedBottom;
            Prefs.SetBoughtBottomItem(truckName, this.selectedBottom);
        }
        else
        {
            Prefs.TruckBottomItem = 0;
        }

        if (this.selectedTop != 0)
        {
            Prefs.TruckTopItem = this.selectedTop;
            Prefs.SetBoughtTopItem(truckName, this.selectedTop);
        }
        else
        {
            Prefs.TruckTopItem = 0;
        }

        // Init.SetUpgrade on the main camera runs after the Prefs writes, so it sees the new
        // choices.
        Camera.main.GetComponent<Init>().SetUpgrade();

        GameObject.Find("Assets/TruckDetail").gameObject.SetActive(false);

        Prefs.Money -= this.total;
        Prefs.MoneySpent += this.total;

        // The balance label is reached two levels above this object in the hierarchy.
        this.transform.parent.parent.Find("Navigation/Panel/Profile/Panel/Balance").GetComponent<Text>().text = TsTools.MoneyStr(Prefs.Money, null);
        this.total = 0;
        SetPrice();
        this.selectedHeadColor = string.Empty;
        this.selectedBottomColor = string.Empty;
        this.gameObject.SetActive(false);

        this.bottomPriceAdded = false;
        this.topPriceAdded = false;
        this.TopPrice = 0;
        this.MiddlePrice = 0;
        this.BottomPrice = 0;
    }

    /// <summary>
    /// Runs whenever this object is disabled, including from ApplyChanges, putting back the
    /// reflection intensity and hiding the preview branch.
    /// </summary>
    private void OnDisable()
    {
        RenderSettings.reflectionIntensity = this.refIntencity;

        // The null check covers a missing TruckDetail child under Assets.
        Transform assetsTransf = GameObject.Find("Assets").transform.Find("TruckDetail");

        if (assetsTransf != null)
        {
            assetsTransf.gameObject.SetActive(false);
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Previews a color and keeps one 500 surcharge while it differs from the saved color. Example:
    /// saved "Red"; picking "Blue" adds 500, then "Green" keeps 500 because the flag is set, and
    /// picking "Red" again takes total back to 0.
    /// </summary>
    public void ChangeColor(string color)
    {
        // "Grey" means the truck's default material rather than a color material.
        if (color != "Grey")
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/" + color);
        }
        else
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/Deafault/" + Prefs.CurrentTruck);
        }

        this.selectedBottomColor = color;

        if (Prefs.TruckBottomColor != this.selectedBottomColor)
        {
            if (!this.bottomPriceAdded)
            {
                this.total += 500f;
            }
            this.bottomPriceAdded = true;
        }
        else if(this.bottomPriceAdded)
        {
            this.total -= 500f;
            this.bottomPriceAdded = false;
        }

        SetPrice();
    }

    /// <summary>
    /// Same as ChangeColor but for the head color, with its own flag and compared with
    /// Prefs.TruckTopColor.
    /// </summary>
    public void ChangeHeadColor(string color)
    {
        if (color != "Grey")
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/" + color);
        }
        else
        {
            this.truck.transform.Find("truckNew").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Truck/Colors/Materials/Deafault/" + Prefs.CurrentTruck);
        }

        this.selectedHeadColor = color;

        if (Prefs.TruckTopColor != this.selectedHeadColor)
        {
            if (!this.topPriceAdded)
            {
                this.total += 500f;
            }
            this.topPriceAdded = true;
        }
        else if(this.topPriceAdded)
        {
            this.total -= 500f;
            this.topPriceAdded = false;
        }

        SetPrice();
    }

    /// <summary>
    /// Writes total into both the Apply button and the confirm dialog text.
    /// </summary>
    void SetPrice()
    {
        this.transform.Find("Apply/Text").GetComponent<Text>().text = "Total : " + TsTools.MoneyStr(this.total, null);
        this.transform.Find("Sure/Bg/Text").GetComponent<Text>().text = "Are you sure? Do you want to apply changes for " + TsTools.MoneyStr(this.total, null) + " ?";
    }

    /// <summary>
    /// Replaces whatever is in the slot's mount point on the preview with the prefab for item. Top
    /// parts mount under Chassis/Head/Upgrade/Top, others under Chassis/Upgrade/&lt;type&gt;. The
    /// placement entry for the current truck and item sets position, rotation and scale. The
    /// selected id is recorded only when such an entry is found; otherwise the part keeps default
    /// placement and the slot id is unchanged.
    /// </summary>
    public void InstiateItem(int item, string type)
    {
        foreach (Transform trans in this.truck.transform.Find("Chassis/"+(type == "Top" ? "Head/" : string.Empty)+"Upgrade/" + type).transform)
        {
            // Destroy removes objects at the end of the frame, so the old parts vanish once the
            // frame completes.
            Destroy(trans.gameObject);
        }

        GameObject go = Instantiate(Resources.Load("Truck/Upgrade/" + type + "/" + item), this.truck.transform.Find("Chassis/" + (type == "Top" ? "Head/" : string.Empty) + "Upgrade/" + type).transform) as GameObject;

        int layer = LayerMask.NameToLayer("Upgrade");

        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = layer;
        }

        // Placement table chosen by slot; the first entry matching both truck and item wins.
        Custom.UpgradePos[] objs = type == "Top" ? Custom.TopItemsPos : (type == "Middle" ? Custom.MiddleItemsPos : Custom.BottomItemsPos);

        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i].truck == Prefs.CurrentTruck)
            {
                if (item == objs[i].item)
                {
                    go.transform.localPosition = objs[i].pos;
                    go.transform.localRotation = Quaternion.Euler(objs[i].rot);
                    go.transform.localScale = objs[i].scale;

                    if (type == "Bottom")
                    {
                        this.selectedBottom = item;
                    }
                    else if (type == "Middle")
                    {
                        this.selectedMiddle = item;
                    }
                    else if (type == "Top")
                    {
                        this.selectedTop = item;
                    }

                    break;
                }
            }
        }

        // Only the chosen option keeps its Selected marker, and the slot's Remove button appears.
        foreach (Transform tr in this.transform.Find("Options/" + type))
        {
            if (tr.name != "Remove" && tr.name != "Close")
            {
                tr.Find("Selected").gameObject.SetActive(false);
            }
        }

        this.transform.Find("Options/" + type + "/" + item + "/Selected").gameObject.SetActive(true);
        this.transform.Find("Options/" + type + "/Remove").gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the top part and prices it. An unowned part replaces any previous TopPrice in total
    /// with the price read from its label, while an owned part costs 0.
    /// </summary>
    public void InstiateTop(int item)
    {
        InstiateItem(item, "Top");

        if (!Prefs.GetBoughtTopItem(truckName, item))
        {
            if (this.TopPrice != 0)
            {
                this.total -= this.TopPrice;
            }

            // The price is parsed from the option's label with commas, dots, "$" and "€" stripped.
            // Example: "$1,500" becomes "1500", so with an earlier TopPrice of 800 total changes
            // by -800 +1500.
            string mesStr = this.transform.Find("Options/Top/" + item + "/Price").GetComponent<Text>().text;
            mesStr = mesStr.Trim().Replace(",", string.Empty).Replace(".", string.Empty).Replace("$", string.Empty).Replace("€", string.Empty);

            this.TopPrice = float.Parse(mesStr);
            this.total += this.TopPrice;
            SetPrice();
        }
        else
        {
            if (this.TopPrice != 0)
            {
                this.total -= this.TopPrice;
            }

            this.TopPrice = 0;
            SetPrice();
        }

    }

    /// <summary>
    /// Same flow as InstiateTop for the middle slot, using MiddlePrice.
    /// </summary>
    public void InstiateMiddle(int item)
    {
        InstiateItem(item, "Middle");

        if (!Prefs.GetBoughtMiddleItem(truckName, item))
        {
            if (this.MiddlePrice != 0)
            {
                this.total -= this.MiddlePrice;
            }

            string mesStr = this.transform.Find("Options/Middle/" + item + "/Price").GetComponent<Text>().text;
            mesStr = mesStr.Trim().Replace(",", string.Empty).Replace(".", string.Empty).Replace("$", string.Empty).Replace("€", string.Empty);

            this.MiddlePrice = float.Parse(mesStr);
            this.total += this.MiddlePrice;
            SetPrice();
        }
        else
        {
            if (this.MiddlePrice != 0)
            {
                this.total -= this.MiddlePrice;
            }

            this.MiddlePrice = 0;
            SetPrice();
        }

    }

    /// <summary>
    /// Same flow as InstiateTop for the bottom slot, using BottomPrice.
    /// </summary>
    public void InstiateBottom(int item)
    {
        InstiateItem(item, "Bottom");

        if (!Prefs.GetBoughtBottomItem(truckName, item))
        {
            if (this.BottomPrice != 0)
            {
                this.total -= this.BottomPrice;
            }

            string mesStr = this.transform.Find("Options/Bottom/" + item + "/Price").GetComponent<Text>().text;
            mesStr = mesStr.Trim().Replace(",", string.Empty).Replace(".", string.Empty).Replace("$", string.Empty).Replace("€", string.Empty);

            this.BottomPrice = float.Parse(mesStr);
            this.total += this.BottomPrice;
            SetPrice();
        }
        else
        {
            if (this.BottomPrice != 0)
            {
                this.total -= this.BottomPrice;
            }

            this.BottomPrice = 0;
            SetPrice();
        }
    }

    /// <summary>
    /// Drops the slot's counted price from total and clears its option markers. Only when the slot
    /// has a selected id does it destroy the preview part and zero the id. The Remove button is
    /// hidden in every case.
    /// </summary>
    public void RemoveSelection(string type)
    {
        int itemToRemove = 0;

        if (type == "Bottom")
        {
            if (this.BottomPrice != 0)
            {
                this.total -= this.BottomPrice;
            }

            this.BottomPrice = 0;

            itemToRemove = this.selectedBottom;
        }
        else if (type == "Middle")
        {

            if (this.MiddlePrice != 0)
            {
                this.total -= this.MiddlePrice;
            }

            this.MiddlePrice = 0;
            itemToRemove = this.selectedMiddle;
        }
        else if (type == "Top")
        {

            if (this.TopPrice != 0)
            {
                this.total -= this.TopPrice;
            }

            this.TopPrice = 0;

            itemToRemove = this.selectedTop;
        }
 
        SetPrice();


        foreach(Transform tr in this.transform.Find("Options/" + type))
        {
            if(tr.name != "Remove" && tr.name != "Close")
            {
                tr.Find("Selected").gameObject.SetActive(false);
            }
        }

        if (itemToRemove != 0)
        {

            // Uses the same mount path rule as InstiateItem, with Head/ inserted for Top.
            foreach (Transform trans in this.truck.transform.Find("Chassis/" + (type == "Top" ? "Head/" : string.Empty) + "Upgrade/" + type).transform)
            {
                Destroy(trans.gameObject);
            }

            if (type == "Bottom")
            {
                this.selectedBottom = 0;
            }
            else if (type == "Middle")
            {
                this.selectedMiddle = 0;
            }
            else if (type == "Top")
            {
                this.selectedTop = 0;
            }
        }

        this.transform.Find("Options/" + type + "/Remove").gameObject.SetActive(false);
    }
}

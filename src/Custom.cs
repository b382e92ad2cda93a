/*
 * Holds fixed placement data for truck upgrade parts, plus a helper that shows a message on
 * screen. Three static arrays of UpgradePos give the position, rotation and scale for each truck
 * name and item number, split into top, middle and bottom slots. The top array has two items for
 * each of seven trucks, 14 entries in all. The arrays have no index by truck, so a caller has to
 * scan for an entry whose truck string and item number both match. The arrays and their entries
 * are public and mutable, so a change made through any reference is seen by every later reader.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from MonoBehaviour, yet every member here is static or nested. None of it needs an
/// instance attached to a GameObject.
/// </summary>
public class Custom : MonoBehaviour
{
    /// <summary>
    /// Values carry implicit integers in declaration order, from Berlin = 0 to Vienna = 8.
    /// Inserting or reordering values shifts the integer of every value after that point, which
    /// matters wherever a city is stored or compared as a number.
    /// </summary>
    public enum Cities
    {
        Berlin,
        Bremen,
        Leipzig,
        Frankfurt,
        Prague,
        Munich,
        Milan,
        Venice,
        /// <summary>
        /// As the last value, Vienna is 8. A value appended after it gets 9 and leaves the existing
        /// numbers unchanged.
        /// </summary>
        Vienna
    }

    /// <summary>
    /// Writes the message to an on-screen text element rather than to the console. Each call
    /// replaces the previous text, so only the latest message stays visible, and nothing here hides
    /// the element again.
    /// </summary>
    public static void Debug(string s)
    {
        // GameObject.Find only returns active objects, so the root named UI must be active.
        // Transform.Find also searches inactive children, which lets the debug child stay hidden
        // until this line switches it on. If either name is missing, the call returns null and the
        // chained access throws a NullReferenceException.
        GameObject.Find("UI").transform.Find("debug").gameObject.SetActive(true);
        // The same two name lookups run again rather than reusing the result from the line above,
        // so each call searches the scene twice. If the debug child has no Text component,
        // GetComponent returns null and the assignment throws.
        GameObject.Find("UI").transform.Find("debug").GetComponent<Text>().text = s;
    }

    //Custom items
    public static UpgradePos[] TopItemsPos =
    {
        //-0.013 3.138 2.47
        new UpgradePos() { truck = "Volvo", item = 1, pos = new Vector3(-0.013f, 3.138f, 2.47f), rot = new Vector3(0, 0, 0), scale = new Vector3(0.3938006f, 0.4525122f, 0.4525122f) },
        //-0.013 3.222 2.53
        new UpgradePos() { truck = "Volvo", item = 2, pos = new Vector3(-0.013f, 3.222f, 2.53f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.3938006f, 0.4525122f, 0.4525122f) },

        //-0.004 -0.797 0.779 90 0 0
        new UpgradePos() { truck = "Renault", item = 1, pos = new Vector3(-0.004f, -0.797f, 0.779f), rot = new Vector3(90, 0, 0), scale = new Vector3(0.4251617f, 0.4525122f, 0.4525122f) },
        //-0.004 -0.844 0.821 90 180
        new UpgradePos() { truck = "Renault", item = 2, pos = new Vector3(-0.004f, -0.844f, 0.821f), rot = new Vector3(90, 180, 0), scale = new Vector3(0.4251617f, 0.4525122f, 0.4525122f) },

        //-0.004 -1.183 1.318 90 0
        new UpgradePos() { truck = "Daf", item = 1, pos = new Vector3(-0.004f, -1.183f, 1.318f), rot = new Vector3(90, 0, 0), scale = new Vector3(0.3940265f, 0.4107178f, 0.4107178f) },
        //-0.004 -1.392 1.304 90 180
        new UpgradePos() { truck = "Daf", item = 2, pos = new Vector3(-0.004f, -1.392f, 1.304f), rot = new Vector3(90, 180, 0), scale = new Vector3(0.3940265f, 0.4107178f, 0.4107178f) },

        //-0.004 -0.744 0.671 90 0 0
        new UpgradePos() { truck = "Iveco", item = 1, pos = new Vector3(-0.004f, -0.744f, 0.671f), rot = new Vector3(90, 0, 0), scale = new Vector3(0.4100417f, 0.4274114f, 0.4274114f) },
        //-0.004 -0.846 0.788 90 0 180
        new UpgradePos() { truck = "Iveco", item = 2, pos = new Vector3(-0.004f, -0.846f, 0.788f), rot = new Vector3(90, 0, 180), scale = new Vector3(0.4271807f, 0.4452764f, 0.4452764f) },

        //-0.004 -0.608 1.297 90 0 0
        new UpgradePos() { truck = "Ford", item = 1, pos = new Vector3(-0.004f, -0.608f, 1.297f), rot = new Vector3(90, 0, 0), scale = new Vector3(0.3843321f, 0.4006127f, 0.4006127f) },
        //-0.004 -0.656 1.357 90 0 180
        new UpgradePos() { truck = "Ford", item = 2, pos = new Vector3(-0.004f, -0.656f, 1.357f), rot = new Vector3(90, 0, 180), scale = new Vector3(0.3887345f, 0.4052016f, 0.4052016f) },

        //0 1.63 0.9 0 0 0
        new UpgradePos() { truck = "Mercedes", item = 1, pos = new Vector3(0f, 1.63f, 0.9f), rot = new Vector3(0, 0, 0), scale = new Vector3(0.3938006f, 0.4525122f, 0.4525122f) },
        //0 1.66 0.96 0 0 180
        new UpgradePos() { truck = "Mercedes", item = 2, pos = new Vector3(0f, 1.66f, 0.96f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.3780486f, 0.4344117f, 0.4344117f) },

        //0 1.271 0.715 0 0 0
        new UpgradePos() { truck = "Scania", item = 1, pos = new Vector3(0f, 1.271f, 0.715f), rot = new Vector3(0, 0, 0), scale = new Vector3(0.4036791f, 0.4525122f, 0.4525122f) },
        //0 1.399 0.777 0 0 180
        new UpgradePos() { truck = "Scania", item = 2, pos = new Vector3(0f, 1.399f, 0.777f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4200032f, 0.4785291f, 0.4785291f) },
    };

    /// <summary>
    /// Middle slots: Volvo and Renault have three items, and the other five trucks have two, 16
    /// entries in all. The two item 3 entries share x 0.64168, z 1.3107 and rotation (0, -180, 0),
    /// and differ only in y (0.461 against 0.343). Most item 1 and 2 rotations pair an x angle of
    /// roughly -86 to -88 with z 180. Mercedes and Scania instead put their 180 or -180 on y, and
    /// Mercedes uses x -93.384.
    /// </summary>
    public static UpgradePos[] MiddleItemsPos =
    {
        //0 0.796 2.932 -85.755 0 180
        new UpgradePos() { truck = "Volvo", item = 1, pos = new Vector3(0f, 0.796f, 2.932f), rot = new Vector3(-85.755f, 0f, 180f), scale = new Vector3(0.4525122f, 0.4525122f, 0.4525122f) },
        //0 0.942 2.966 -87.006 0 180
        new UpgradePos() { truck = "Volvo", item = 2, pos = new Vector3(0f, 0.942f, 2.966f), rot = new Vector3(-87.006f, 0f, 180f), scale = new Vector3(0.414732f, 0.414732f, 0.414732f) },
        //0.64168 0.461 1.3107 0 -180 0
        new UpgradePos() { truck = "Volvo", item = 3, pos = new Vector3(0.64168f, 0.461f, 1.3107f), rot = new Vector3(0f, -180f, 0f), scale = new Vector3(0.3587642f, 0.4172243f, 0.4172243f) },

        //0 0.4 3.167 -85.85101 0 180
        new UpgradePos() { truck = "Renault", item = 1, pos = new Vector3(0f, 0.4f, 3.167f), rot = new Vector3(-85.85101f, 0f, 180f), scale = new Vector3(0.4525122f, 0.4525122f, 0.4525122f) },
        //0 0.545 3.123 -87.553 0 180
        new UpgradePos() { truck = "Renault", item = 2, pos = new Vector3(0f, 0.545f, 3.123f), rot = new Vector3(-87.553f, 0f, 180f), scale = new Vector3(0.4525122f, 0.4525122f, 0.4525122f) },
        //0.64168 0.343 1.3107 0 -180 0
        new UpgradePos() { truck = "Renault", item = 3, pos = new Vector3(0.64168f, 0.343f, 1.3107f), rot = new Vector3(0f, -180f, 0f), scale = new Vector3(0.3587642f, 0.4172243f, 0.4172243f) },

        //0 0.652 3.308 -85.755 0 180
        new UpgradePos() { truck = "Daf", item = 1, pos = new Vector3(0f, 0.652f, 3.308f), rot = new Vector3(-85.755f, 0f, 180f), scale = new Vector3(0.4525122f, 0.4525122f, 0.4525122f) },
        //0 0.687 3.303 -87.006 0 180
        new UpgradePos() { truck = "Daf", item = 2, pos = new Vector3(0f, 0.687f, 3.303f), rot = new Vector3(-87.006f, 0f, 180f), scale = new Vector3(0.414732f, 0.414732f, 0.414732f) },

        //0 0.699 3.05 -86.86 0 180
        new UpgradePos() { truck = "Iveco", item = 1, pos = new Vector3(0f, 0.699f, 3.05f), rot = new Vector3(-86.86f, 0f, 180f), scale = new Vector3(0.4525122f, 0.4525122f, 0.4525122f) },
        //0.091 0.713 3.043 -87.006 0 180
        new UpgradePos() { truck = "Iveco", item = 2, pos = new Vector3(0.091f, 0.713f, 3.043f), rot = new Vector3(-87.006f, 0f, 180f), scale = new Vector3(0.414732f, 0.414732f, 0.414732f) },

        //0 0.548 3.365 -86.86 0 180
        new UpgradePos() { truck = "Ford", item = 1, pos = new Vector3(0f, 0.548f, 3.365f), rot = new Vector3(-86.86f, 0f, 180f), scale = new Vector3(0.4525122f, 0.4525122f, 0.4525122f) },
        //0 0.593 3.353 -87.006 0 180
        new UpgradePos() { truck = "Ford", item = 2, pos = new Vector3(0f, 0.593f, 3.353f), rot = new Vector3(-87.006f, 0f, 180f), scale = new Vector3(0.414732f, 0.414732f, 0.414732f) },

        //0 0.735 3.264 -93.384 180 0
        new UpgradePos() { truck = "Mercedes", item = 1, pos = new Vector3(0f, 0.735f, 3.264f), rot = new Vector3(-93.384f, 180f, 0f), scale = new Vector3(0.3843321f, 0.4006127f, 0.4006127f) },
        //0 0.735 3.208 -93.384 180 0
        new UpgradePos() { truck = "Mercedes", item = 2, pos = new Vector3(0f, 0.735f, 3.208f), rot = new Vector3(-93.384f, 180f, 0f), scale = new Vector3(0.3843321f, 0.4006127f, 0.4006127f) },

        //0 0.735 3.148 -88.207 -180 0
        new UpgradePos() { truck = "Scania", item = 1, pos = new Vector3(0f, 0.735f, 3.148f), rot = new Vector3(-88.207f, -180f, 0f), scale = new Vector3(0.3843321f, 0.4006127f, 0.4006127f) },
        //0 0.735 3.127 -90.68 -180 0
        new UpgradePos() { truck = "Scania", item = 2, pos = new Vector3(0f, 0.735f, 3.127f), rot = new Vector3(-90.68f, -180f, 0f), scale = new Vector3(0.3843321f, 0.4006127f, 0.4006127f) },
    };

    /// <summary>
    /// Bottom slots: each of the seven trucks has items 1 to 3, 21 entries in all. Every item 1
    /// tilts on x by -85.755 to -90.715 with z 180. Items 2 and 3 mostly keep x at 0 with z 180;
    /// the exceptions are Mercedes item 3 at x 3.048 and Scania item 2 at x -1.599. The scales here
    /// are usually non-uniform, for example Daf item 2 at (0.434, 0.415, 0.764).
    /// </summary>
    public static UpgradePos[] BottomItemsPos =
    {
        //-0.012 0.065 2.68 -85.755 0 180
        new UpgradePos() { truck = "Volvo", item = 1, pos = new Vector3(-0.012f, 0.065f, 2.68f), rot = new Vector3(-85.755f, 0, 180), scale = new Vector3(0.4197269f, 0.2514701f, 0.4525122f) },
        //-0.013 0.111 2.5562 0 0 180
        new UpgradePos() { truck = "Volvo", item = 2, pos = new Vector3(-0.013f, 0.111f, 2.5562f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4342152f, 0.414732f, 0.4466302f) },
        //-0.013 0.019 2.532 0 0 180
        new UpgradePos() { truck = "Volvo", item = 3, pos = new Vector3(-0.013f, 0.019f, 2.532f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4342152f, 0.414732f, 0.5139914f) },

        //-0.04 -0.096 2.891 -85.755 0 180
        new UpgradePos() { truck = "Renault", item = 1, pos = new Vector3(-0.04f, -0.096f, 2.891f), rot = new Vector3(-85.755f, 0, 180), scale = new Vector3(0.46147f, 0.241523f, 0.4525122f) },
        //-0.025 -0.041 2.864 0 0 180
        new UpgradePos() { truck = "Renault", item = 2, pos = new Vector3(-0.025f, -0.041f, 2.864f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4602681f, 0.4396159f, 0.4637209f) },
        //-0.025 -0.211 2.563 0 0 180
        new UpgradePos() { truck = "Renault", item = 3, pos = new Vector3(-0.025f, -0.211f, 2.563f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4602681f, 0.4396159f, 0.4637209f) },

        //-0.003 -0.111 3.052 -88.832 0 180
        new UpgradePos() { truck = "Daf", item = 1, pos = new Vector3(-0.003f, -0.111f, 3.052f), rot = new Vector3(-88.832f, 0, 180), scale = new Vector3(0.4366862f, 0.3703886f, 0.4525122f) },
        //-0.013 -0.11 2.79 0 0 180
        new UpgradePos() { truck = "Daf", item = 2, pos = new Vector3(-0.013f, -0.11f, 2.79f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4342152f, 0.414732f, 0.7637316f) },
        //-0.013 -0.099 2.713 0 0 180
        new UpgradePos() { truck = "Daf", item = 3, pos = new Vector3(-0.013f, -0.099f, 2.713f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4342152f, 0.414732f, 0.7637316f) },

        //-0.003 -0.272 2.72 -88.832 0 180
        new UpgradePos() { truck = "Iveco", item = 1, pos = new Vector3(-0.003f, -0.272f, 2.72f), rot = new Vector3(-88.832f, 0, 180), scale = new Vector3(0.4500372f, 0.3703886f, 0.4525122f) },
        //-0.013 -0.272 2.532 0 0 180
        new UpgradePos() { truck = "Iveco", item = 2, pos = new Vector3(-0.013f, -0.272f, 2.532f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4664843f, 0.414732f, 0.7637316f) },
        //-0.013 -0.251 2.602 0 0 180
        new UpgradePos() { truck = "Iveco", item = 3, pos = new Vector3(-0.013f, -0.251f, 2.602f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.462579f, 0.414732f, 0.7637316f) },

        //-0.003 -0.196 2.948 -88.832 0 180
        new UpgradePos() { truck = "Ford", item = 1, pos = new Vector3(-0.003f, -0.196f, 2.948f), rot = new Vector3(-88.832f, 0, 180), scale = new Vector3(0.4682405f, 0.4356198f, 0.4800702f) },
        //-0.013 -0.224 2.723 0 0 180
        new UpgradePos() { truck = "Ford", item = 2, pos = new Vector3(-0.013f, -0.224f, 2.723f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4793704f, 0.4230267f, 0.7790062f) },
        //-0.013 -0.224 2.81 0 0 180
        new UpgradePos() { truck = "Ford", item = 3, pos = new Vector3(-0.013f, -0.224f, 2.81f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4690492f, 0.4579231f, 0.6577144f) },

        //0 -0.188 2.679 -88.832 0 180
        new UpgradePos() { truck = "Mercedes", item = 1, pos = new Vector3(0f, -0.188f, 2.679f), rot = new Vector3(-88.832f, 0, 180), scale = new Vector3(0.423035f, 0.3481652f, 0.4253614f) },
        //0 -0.218 2.564 0 0 180
        new UpgradePos() { truck = "Mercedes", item = 2, pos = new Vector3(0f, -0.218f, 2.564f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.423035f, 0.3481652f, 0.5323175f) },
        //0 -0.219 2.546 3.048 0 180
        new UpgradePos() { truck = "Mercedes", item = 3, pos = new Vector3(0f, -0.219f, 2.546f), rot = new Vector3(3.048f, 0f, 180f), scale = new Vector3(0.423035f, 0.3481652f, 0.6155945f) },

        //0 -0.32 2.83 -90.715 0 180
        new UpgradePos() { truck = "Scania", item = 1, pos = new Vector3(0f, -0.32f, 2.83f), rot = new Vector3(-90.715f, 0, 180), scale = new Vector3(0.4314957f, 0.3551285f, 0.4338686f) },
        //0 -0.32 2.69 -1.599 0 180
        new UpgradePos() { truck = "Scania", item = 2, pos = new Vector3(0f, -0.32f, 2.69f), rot = new Vector3(-1.599f, 0, 180), scale = new Vector3(0.4409923f, 0.3481652f, 0.5686393f) },
        //0 -0.31 2.73 0 0 180
        new UpgradePos() { truck = "Scania", item = 3, pos = new Vector3(0f, -0.31f, 2.73f), rot = new Vector3(0, 0, 180), scale = new Vector3(0.4360654f, 0.3481652f, 0.6155945f) }
    };

    /// <summary>
    /// Because this is a class, each array slot holds a reference. Editing the fields of an entry
    /// taken from a table changes the static table itself. The class has no constructor, so the
    /// tables build their entries with object initialisers.
    /// </summary>
    public class UpgradePos {
        /// <summary>
        /// Names appear with only their first letter capitalised, such as Volvo or Daf. A
        /// case-sensitive comparison only matches a key written in exactly that form.
        /// </summary>
        public string truck;
        /// <summary>
        /// Numbered from 1, and unique for each truck within a single array. Top uses 1 to 2,
        /// middle uses 1 to 3 for Volvo and Renault and 1 to 2 for the rest, and bottom uses 1 to
        /// 3. The same number names a different part in each array.
        /// </summary>
        public int item;
        /// <summary>
        /// Stored as x, y, z. The comment above each table entry repeats these three numbers first,
        /// then the three rotation numbers.
        /// </summary>
        public Vector3 pos;
        /// <summary>
        /// Three per-axis angles such as 90, 180 or -85.755. Scania's middle items use y -180 where
        /// the Mercedes ones use 180.
        /// </summary>
        public Vector3 rot;
        /// <summary>
        /// Usually non-uniform: x differs from y and z in most entries. The parts are scaled to
        /// less than half size on every axis except the stretched z of some bottom items.
        /// </summary>
        public Vector3 scale;
    }
}

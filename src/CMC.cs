/*
 * Runs a map selection screen. Start locks landscape, finds its scene objects by name, and sets
 * locks and progress marks from saved PlayerPrefs flags through AA, AB and AC, which rely on those
 * lookups and on mcmn being read first. Update reacts to Escape and clicks, and hides the left or
 * right arrow on the first or last page. Check raycasts each click: a MAP tag saves and loads that
 * map if it is unlocked, and LEF and RIG tags turn the page by rotating this object 72 degrees.
 */
using UnityEngine;

public partial class CMC : MonoBehaviour
{
    GameObject loa;
    GameObject ax1;
    GameObject m1a;
    GameObject m1b;
    GameObject m1c;
    GameObject ax2;
    GameObject m2a;
    GameObject m2b;
    GameObject m2c;
    GameObject ax3;
    GameObject m3a;
    GameObject m3b;
    GameObject m3c;
    GameObject ax4;
    GameObject m4a;
    GameObject m4b;
    GameObject m4c;
    GameObject ax5;
    GameObject m5a;
    GameObject m5b;
    GameObject m5c;
    GameObject lef;
    GameObject rig;
    GameObject space1;
    GameObject space2;
    GameObject space31;
    GameObject space32;
    GameObject space4;
    GameObject space5;
    GameObject coin1;
    GameObject coin2;
    GameObject coin3;
    GameObject coin4;
    GameObject coin5;
    /// <summary>
    /// Saved count of maps cleared; GetInt returns 0 when the key is missing, so a fresh save opens
    /// only map 1.
    /// </summary>
    int mcmn;
    int max;
    /// <summary>
    /// Set once a scene load starts, so further clicks are ignored while Loading shows.
    /// </summary>
    bool isL;
    /// <summary>
    /// Page index, kept between 0 and 2 only because the arrows that would leave that range are
    /// hidden.
    /// </summary>
    int pag = 1;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        mcmn = PlayerPrefs.GetInt("MCMN");
        loa = GameObject.Find("Loading");
        // Loading must be active when found, since Find skips inactive objects; it is then hidden
        // until a scene load begins.
        loa.SetActive(false);
        ax1 = GameObject.Find("Ax1");
        m1a = GameObject.Find("M1A");
        m1b = GameObject.Find("M1B");
        m1c = GameObject.Find("M1C");
        ax2 = GameObject.Find("Ax2");
        m2a = GameObject.Find("M2A");
        m2b = GameObject.Find("M2B");
        m2c = GameObject.Find("M2C");
        ax3 = GameObject.Find("Ax3");
        m3a = GameObject.Find("M3A");
        m3b = GameObject.Find("M3B");
        m3c = GameObject.Find("M3C");
        ax4 = GameObject.Find("Ax4");
        m4a = GameObject.Find("M4A");
        m4b = GameObject.Find("M4B");
        m4c = GameObject.Find("M4C");
        ax5 = GameObject.Find("Ax5");
        m5a = GameObject.Find("M5A");
        m5b = GameObject.Find("M5B");
        m5c = GameObject.Find("M5C");
        lef = GameObject.Find("Lef");
        rig = GameObject.Find("Rig");
        space1 = GameObject.Find("Space1");
        space2 = GameObject.Find("Space2");
        space31 = GameObject.Find("Sphere001");
        space32 = GameObject.Find("Tube001");
        space4 = GameObject.Find("Space4");
        space5 = GameObject.Find("Space5");
        coin1 = GameObject.Find("Coin1");
        coin2 = GameObject.Find("Coin2");
        coin3 = GameObject.Find("Coin3");
        coin4 = GameObject.Find("Coin4");
        coin5 = GameObject.Find("Coin5");

        AA();
        AB();
        AC();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            loa.SetActive(true);
            isL = true;
            // Escape works even while a map is loading, since isL is not checked here.
            Application.LoadLevel("Main");
        }

        if (!isL && Input.GetButtonDown("Fire1"))
        {
            Check();
        }

        if (pag == 0)
        {
            lef.SetActive(false);
        }
        else
        {
            lef.SetActive(true);
        }

        if(pag == 2)
        {
            rig.SetActive(false);
        }
        else
        {
            rig.SetActive(true);
        }
    }

    void Check()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if(Physics.Raycast(ray,out hit, Mathf.Infinity))
        {
            // Hit tags need at least three characters, and MAP tags at least five: tag MAP03 reads
            // map 3 and loads scene Map3 if 3 is within max.
            if (hit.transform.tag.Substring(0,3) == "MAP")
            {
                Debug.Log("OK");
                int mnu = int.Parse(hit.transform.tag.Substring(3, 2));
                if (mnu <= max)
                {
                    // LMN records the chosen map number before the scene changes.
                    PlayerPrefs.SetInt("LMN", mnu);
                    loa.SetActive(true);
                    isL = true;
                    Application.LoadLevel("Map" + mnu);
                }
            }
            if (hit.transform.tag.Substring(0, 3) == "LEF")
            {
                pag--;
                // Each page step turns this object 72 degrees about y, in the negative direction
                // for LEF.
                transform.Rotate(0, -72, 0);
            }
            else if(hit.transform.tag.Substring(0, 3) == "RIG")
            {
                pag++;
                transform.Rotate(0, +72, 0);
            }
        }
    }

    /// <summary>
    /// The maps cleared and the next one are open; a lock shows on the others, a mark on the cleared.
    /// </summary>
    void AA()
    {
        // With mcmn 2, max is 3: locks Ax1 to Ax3 are hidden, Ax4 and Ax5 are shown, and Check
        // allows maps 1 to 3.
        max = mcmn + 1;
        ax1.SetActive(1 > max);
        m1a.SetActive(PlayerPrefs.GetInt("Map1") == 1);
        ax2.SetActive(2 > max);
        m2a.SetActive(PlayerPrefs.GetInt("Map2") == 1);
        ax3.SetActive(3 > max);
        m3a.SetActive(PlayerPrefs.GetInt("Map3") == 1);
        ax4.SetActive(4 > max);
        m4a.SetActive(PlayerPrefs.GetInt("Map4") == 1);
        ax5.SetActive(5 > max);
        m5a.SetActive(PlayerPrefs.GetInt("Map5") == 1);
    }

    /// <summary>
    /// Each saved Space flag shows a mark and the matching scene object; Space3 controls two
    /// objects, Sphere001 and Tube001.
    /// </summary>
    void AB()
    {
        m1b.SetActive(PlayerPrefs.GetInt("Space1") == 1);
        space1.SetActive(PlayerPrefs.GetInt("Space1") == 1);
        m2b.SetActive(PlayerPrefs.GetInt("Space2") == 1);
        space2.SetActive(PlayerPrefs.GetInt("Space2") == 1);
        m3b.SetActive(PlayerPrefs.GetInt("Space3") == 1);
        space31.SetActive(PlayerPrefs.GetInt("Space3") == 1);
        space32.SetActive(PlayerPrefs.GetInt("Space3") == 1);
        m4b.SetActive(PlayerPrefs.GetInt("Space4") == 1);
        space4.SetActive(PlayerPrefs.GetInt("Space4") == 1);
        m5b.SetActive(PlayerPrefs.GetInt("Space5") == 1);
        space5.SetActive(PlayerPrefs.GetInt("Space5") == 1);
    }

    /// <summary>
    /// Same pattern for the Coin flags: a value of exactly 1 shows both the mark and the coin.
    /// </summary>
    void AC()
    {
        m1c.SetActive(PlayerPrefs.GetInt("Coin1") == 1);
        coin1.SetActive(PlayerPrefs.GetInt("Coin1") == 1);
        m2c.SetActive(PlayerPrefs.GetInt("Coin2") == 1);
        coin2.SetActive(PlayerPrefs.GetInt("Coin2") == 1);
        m3c.SetActive(PlayerPrefs.GetInt("Coin3") == 1);
        coin3.SetActive(PlayerPrefs.GetInt("Coin3") == 1);
        m4c.SetActive(PlayerPrefs.GetInt("Coin4") == 1);
        coin4.SetActive(PlayerPrefs.GetInt("Coin4") == 1);
        m5c.SetActive(PlayerPrefs.GetInt("Coin5") == 1);
        coin5.SetActive(PlayerPrefs.GetInt("Coin5") == 1);
    }
}

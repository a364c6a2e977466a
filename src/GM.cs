/*
 * Runs a menu-like scene. It looks up two panels and the slot objects by name, then shows each
 * slot according to saved PlayerPrefs values. On every Fire1 press it casts a ray from the mouse
 * and switches which panel is visible based on the hit object's tag. GameObject.Find only sees
 * active objects, so all of these must be active in the scene when Start runs, and every Find
 * happens before anything is deactivated.
 */
using UnityEngine;

public partial class GM : MonoBehaviour {
    /// <summary>
    /// coSt and coCo are the two panels; exactly one of them is shown after Start and after each
    /// switch below.
    /// </summary>
    private GameObject coSt;
    private GameObject coCo;

    private GameObject space1;
    private GameObject space2;
    private GameObject space31;
    private GameObject space32;
    private GameObject space4;
    private GameObject space5;
    private GameObject space6;
    private GameObject space7;
    private GameObject space8;
    private GameObject space9;
    private GameObject space10;
    private GameObject space11;
    private GameObject space12;
    private GameObject space13;
    private GameObject space14;
    private GameObject space15;
    private GameObject space16;
    private GameObject space17;
    private GameObject space18;
    private GameObject space19;
    private GameObject space20;
    private GameObject space21;
    private GameObject space22;
    private GameObject space23;
    private GameObject space24;
    private GameObject space25;

	// Use this for initialization
	void Start () {
        coSt = GameObject.Find("CoSt");
        coCo = GameObject.Find("CoCo");

        space1 = GameObject.Find("Space1");
        space2 = GameObject.Find("Space2");
        // Slot 3 consists of two objects, both driven by the single "Space3" key in xmlLoad.
        space31 = GameObject.Find("Sphere001");
        space32 = GameObject.Find("Tube001");
        space4 = GameObject.Find("Space4");
        space5 = GameObject.Find("Space5");
        space6 = GameObject.Find("Space6");
        space7 = GameObject.Find("Space7");
        space8 = GameObject.Find("Space8");
        space9 = GameObject.Find("Space9");
        space10 = GameObject.Find("Space10");
        space11 = GameObject.Find("Space11");
        space12 = GameObject.Find("Space12");
        space13 = GameObject.Find("Space13");
        space14 = GameObject.Find("Space14");
        space15 = GameObject.Find("Space15");
        space16 = GameObject.Find("Space16");
        space17 = GameObject.Find("Space17");
        space18 = GameObject.Find("Space18");
        space19 = GameObject.Find("Space19");
        space20 = GameObject.Find("Space20");
        space21 = GameObject.Find("Space21");
        space22 = GameObject.Find("Space22");
        space23 = GameObject.Find("Space23");
        space24 = GameObject.Find("Space24");
        space25 = GameObject.Find("Space25");

        // coCo is hidden only after it has been found, since a later Find could not return an
        // inactive object.
        coCo.SetActive(false);

        // Runs last so that every slot reference is already set.
        xmlLoad();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1"))
        {
            Check();
        }
	}

    void Check()
    {
        // Casts from the main camera through the cursor; a click that hits no collider does
        // nothing.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            string str = hit.transform.tag;
            // The first three characters of the hit tag pick the action, so any tag starting with
            // these prefixes matches, and Substring(0, 3) requires a tag of at least three
            // characters. A "BUB" prefix leaves both panels as they are.
            if (str.Substring(0, 3) == "BUB")
            {
                
                return;
            }
            else if (str.Substring(0, 3) == "BUC")
            {
                coSt.SetActive(false);
                coCo.SetActive(true);
            }
            else if (str.Substring(0, 3) == "BUS")
            {
                coSt.SetActive(true);
                coCo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the spaces saved as taken show.
    /// </summary>
    void xmlLoad()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a slot with no saved value stays
        // hidden; any stored value other than 1 hides it too.
        space1.SetActive(PlayerPrefs.GetInt("Space1") == 1);
        space2.SetActive(PlayerPrefs.GetInt("Space2") == 1);
        space31.SetActive(PlayerPrefs.GetInt("Space3") == 1);
        space32.SetActive(PlayerPrefs.GetInt("Space3") == 1);
        space4.SetActive(PlayerPrefs.GetInt("Space4") == 1);
        space5.SetActive(PlayerPrefs.GetInt("Space5") == 1);
        space6.SetActive(PlayerPrefs.GetInt("Space6") == 1);
        space7.SetActive(PlayerPrefs.GetInt("Space7") == 1);
        space8.SetActive(PlayerPrefs.GetInt("Space8") == 1);
        space9.SetActive(PlayerPrefs.GetInt("Space9") == 1);
        space10.SetActive(PlayerPrefs.GetInt("Space10") == 1);
        space11.SetActive(PlayerPrefs.GetInt("Space11") == 1);
        space12.SetActive(PlayerPrefs.GetInt("Space12") == 1);
        space13.SetActive(PlayerPrefs.GetInt("Space13") == 1);
        space14.SetActive(PlayerPrefs.GetInt("Space14") == 1);
        space15.SetActive(PlayerPrefs.GetInt("Space15") == 1);
        space16.SetActive(PlayerPrefs.GetInt("Space16") == 1);
        space17.SetActive(PlayerPrefs.GetInt("Space17") == 1);
        space18.SetActive(PlayerPrefs.GetInt("Space18") == 1);
        space19.SetActive(PlayerPrefs.GetInt("Space19") == 1);
        space20.SetActive(PlayerPrefs.GetInt("Space20") == 1);
        space21.SetActive(PlayerPrefs.GetInt("Space21") == 1);
        space22.SetActive(PlayerPrefs.GetInt("Space22") == 1);
        space23.SetActive(PlayerPrefs.GetInt("Space23") == 1);
        space24.SetActive(PlayerPrefs.GetInt("Space24") == 1);
        space25.SetActive(PlayerPrefs.GetInt("Space25") == 1);
    }
}

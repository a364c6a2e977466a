/*
 * Tracks thirteen numbered TG groups and shows the CP object once every count reaches zero, with
 * Cl recording the cleared map in PlayerPrefs. Start looks up the TG, TGCh and TGNu objects, hides
 * the TGCh ones, fills the tgn counts from RM.Cou, then finds and hides CP. Update then checks
 * those counts each frame outside the Player.ready and Player.isWate states.
 */
using UnityEngine;

public partial class LevelManager : MonoBehaviour {

	/// <summary>
	/// Level number read from the LMN preference; 0 when it was never set.
	/// </summary>
	int lmn;

	string st;
	string co;

	string map;

	GameObject cp;

	//뽑히는 덩굴
	GameObject tg00;
	GameObject tg01;
	GameObject tg02;
	GameObject tg03;
	GameObject tg04;
	GameObject tg05;
	GameObject tg06;
	GameObject tg07;
	GameObject tg08;
	GameObject tg09;
	GameObject tg10;
	GameObject tg11;
	GameObject tg12;

	GameObject tgch00;
	GameObject tgch01;
	GameObject tgch02;
	GameObject tgch03;
	GameObject tgch04;
	GameObject tgch05;
	GameObject tgch06;
	GameObject tgch07;
	GameObject tgch08;
	GameObject tgch09;
	GameObject tgch10;
	GameObject tgch11;
	GameObject tgch12;

	GameObject tgnu00;
	GameObject tgnu01;
	GameObject tgnu02;
	GameObject tgnu03;
	GameObject tgnu04;
	GameObject tgnu05;
	GameObject tgnu06;
	GameObject tgnu07;
	GameObject tgnu08;
	GameObject tgnu09;
	GameObject tgnu10;
	GameObject tgnu11;
	GameObject tgnu12;

	/// <summary>
	/// Values returned by RM.Cou for each TG group; the clear check in Update needs all thirteen at
	/// zero.
	/// </summary>
	int tgn00;
	int tgn01;
	int tgn02;
	int tgn03;
	int tgn04;
	int tgn05;
	int tgn06;
	int tgn07;
	int tgn08;
	int tgn09;
	int tgn10;
	int tgn11;
	int tgn12;

	/// <summary>
	/// Cleared by MCP so CP is shown and the clear is logged once, even though Update keeps finding
	/// every count at zero.
	/// </summary>
	bool canM = true;

	void Start () {
		lmn = PlayerPrefs.GetInt("LMN");
		
		tg00 = GameObject.Find("TG00");
		tg01 = GameObject.Find("TG01");
		tg02 = GameObject.Find("TG02");
		tg03 = GameObject.Find("TG03");
		tg04 = GameObject.Find("TG04");
		tg05 = GameObject.Find("TG05");
		tg06 = GameObject.Find("TG06");
		tg07 = GameObject.Find("TG07");
		tg08 = GameObject.Find("TG08");
		tg09 = GameObject.Find("TG09");
		tg10 = GameObject.Find("TG10");
		tg11 = GameObject.Find("TG11");
		tg12 = GameObject.Find("TG12");

		tgch00 = GameObject.Find("TGCh00");
		tgch01 = GameObject.Find("TGCh01");
		tgch02 = GameObject.Find("TGCh02");
		tgch03 = GameObject.Find("TGCh03");
		tgch04 = GameObject.Find("TGCh04");
		tgch05 = GameObject.Find("TGCh05");
		tgch06 = GameObject.Find("TGCh06");
		tgch07 = GameObject.Find("TGCh07");
		tgch08 = GameObject.Find("TGCh08");
		tgch09 = GameObject.Find("TGCh09");
		tgch10 = GameObject.Find("TGCh10");
		tgch11 = GameObject.Find("TGCh11");
		tgch12 = GameObject.Find("TGCh12");

		tgnu00 = GameObject.Find("TGNu00");
		tgnu01 = GameObject.Find("TGNu01");
		tgnu02 = GameObject.Find("TGNu02");
		tgnu03 = GameObject.Find("TGNu03");
		tgnu04 = GameObject.Find("TGNu04");
		tgnu05 = GameObject.Find("TGNu05");
		tgnu06 = GameObject.Find("TGNu06");
		tgnu07 = GameObject.Find("TGNu07");
		tgnu08 = GameObject.Find("TGNu08");
		tgnu09 = GameObject.Find("TGNu09");
		tgnu10 = GameObject.Find("TGNu10");
		tgnu11 = GameObject.Find("TGNu11");
		tgnu12 = GameObject.Find("TGNu12");


		
		// GameObject.Find returns only active objects, so every TGCh object is found above before
		// any is hidden; after this only the stored fields can reach them.
		tgch00.SetActive(false);
		tgch01.SetActive(false);
		tgch02.SetActive(false);
		tgch03.SetActive(false);
		tgch04.SetActive(false);
		tgch05.SetActive(false);
		tgch06.SetActive(false);
		tgch07.SetActive(false);
		tgch08.SetActive(false);
		tgch09.SetActive(false);
		tgch10.SetActive(false);
		tgch11.SetActive(false);
		tgch12.SetActive(false);


		Rea();
		
		// CP is found while still active and kept in cp, because once hidden a later Find by name
		// would return null.
		cp = GameObject.Find("CP");
		cp.SetActive(false);
	}

	void Update () {
		// No clear check runs while Player.ready or Player.isWate is set.
		if (Player.ready || Player.isWate)
			return;
		
		if (tgn00 == 0 && tgn01 == 0 && tgn02 == 0 && tgn03 == 0 &&
		    tgn04 == 0 && tgn05 == 0 && tgn06 == 0 && tgn07 == 0 &&
		    tgn08 == 0 && tgn09 == 0 && tgn10 == 0 && tgn11 == 0 &&
		    tgn12 == 0) {
			MCP();
		}
	}


	void MCP() {
		if (!canM)
			return;
		
		cp.SetActive(true);
		canM = false;

		Debug.Log("clear");
	}

	void Cl() {
		map = "Map" + lmn;
		PlayerPrefs.SetInt(map, 1);
		
		// Raises MCMN to this level only when it is higher and at most 25: MCMN 3 with lmn 5
		// becomes 5, while lmn 26 leaves it unchanged.
		if (PlayerPrefs.GetInt("MCMN") < lmn && lmn <= 25) {
			PlayerPrefs.SetInt("MCMN", lmn);
		}
	}

	void Rea() {
		tgn00 = RM.Cou("TG00", tg00, tgnu00);
		tgn01 = RM.Cou("TG01", tg01, tgnu01);
		tgn02 = RM.Cou("TG02", tg02, tgnu02);
		tgn03 = RM.Cou("TG03", tg03, tgnu03);
		tgn04 = RM.Cou("TG04", tg04, tgnu04);
		tgn05 = RM.Cou("TG05", tg05, tgnu05);
		tgn06 = RM.Cou("TG06", tg06, tgnu06);
		tgn07 = RM.Cou("TG07", tg07, tgnu07);
		tgn08 = RM.Cou("TG08", tg08, tgnu08);
		tgn09 = RM.Cou("TG09", tg09, tgnu09);
		tgn10 = RM.Cou("TG10", tg10, tgnu10);
		tgn11 = RM.Cou("TG11", tg11, tgnu11);
		tgn12 = RM.Cou("TG12", tg12, tgnu12);
	}
}

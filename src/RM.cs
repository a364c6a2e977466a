/*
 * Tracks how many targets of each of 13 types (tags TG00 to TG12) remain, shows each count on a
 * TextMesh, lights a check mark when a type reaches zero, and shows CP once every count is zero.
 * Start finds every object before hiding any, then Rea counts, and TG lowers a count per hit
 * through Dow. St, Co and Cl record progress for level LMN in PlayerPrefs.
 */
using UnityEngine;
public partial class RM : MonoBehaviour
{
	/// <summary>
	/// Read by the targets, which chase the player while it is true; it is reset in Start because a
	/// static keeps its value across scene loads.
	/// </summary>
	public static bool fight = false;
	private int lmn;
	private string st;
	private string co;
	private string map;
	private GameObject cp;
	private GameObject tg00,tg01,tg02,tg03,tg04,tg05,tg06,tg07,tg08,tg09,tg10,tg11,tg12,tgCoin,
					   tgSpace,tgch00,tgch01,tgch02,tgch03,tgch04,tgch05,tgch06,tgch07,tgch08,tgch09,
					   tgch10,tgch11,tgch12,tgnu00,tgnu01,tgnu02,tgnu03,tgnu04,tgnu05,tgnu06,tgnu07,
					   tgnu08,tgnu09,tgnu10,tgnu11,tgnu12;
	private int tgn00,tgn01,tgn02,tgn03,tgn04,tgn05,tgn06,tgn07,tgn08,tgn09,tgn10,tgn11,tgn12;
	/// <summary>
	/// Guards MCP so CP is shown and the clear message logged only once.
	/// </summary>
	private bool canM = true;
	void Start () 
	{
		fight = false;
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
		tgCoin = GameObject.Find("TGCoin");
		tgSpace = GameObject.Find("TGSpace");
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
		// GameObject.Find skips inactive objects, so every object is found before any is
		// deactivated; the check marks start hidden so Dow can show them later.
		tgCoin.SetActive(false);
		tgSpace.SetActive(false);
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
		cp = GameObject.Find("CP");
		cp.SetActive(false);
	}
	void Update()
	{
		// Nothing is judged while the player is getting ready or waiting.
		if(Player.ready || Player.isWate)return;
		if(tgn00 == 0 && tgn01 == 0 && tgn02 == 0 && tgn03 == 0 && tgn04 == 0 && tgn05 == 0 && tgn06 == 0 && 
		   tgn07 == 0 && tgn08 == 0 && tgn09 == 0 && tgn10 == 0 && tgn11 == 0 && tgn12 == 0)
		{
			MCP();
		}
		// On level 1, bringing type 0 down to two remaining switches the targets to fighting.
		if(lmn == 1 && tgn00 == 2)
		{
			fight = true;
		}
	}
	void MCP()
	{
		if(!canM)return;
		cp.SetActive(true);
		canM = false;
		Debug.Log("clear");
	}
	void St()
	{
		tgSpace.SetActive(true);
		st = "Space"+lmn;
		PlayerPrefs.SetInt(st,1);
	}
	void Co()
	{
		tgCoin.SetActive(true);
		co = "Coin"+lmn;
		PlayerPrefs.SetInt(co,1);
	}
	void Cl()
	{
		map = "Map"+lmn;
		PlayerPrefs.SetInt(map,1);
		// The best cleared level only grows and stays at most 25: with MCMN 3, clearing level 5
		// stores 5, while level 2 or level 26 leaves it at 3.
		if(PlayerPrefs.GetInt("MCMN") < lmn && lmn <= 25)
		{
			PlayerPrefs.SetInt("MCMN",lmn);
		}
	}
	/// <summary>
	/// Counts each type's targets on the map and shows the number; a type the map lacks is hidden.
	/// </summary>
	void Rea()
	{
		tgn00 = Cou("TG00",tg00,tgnu00);
		tgn01 = Cou("TG01",tg01,tgnu01);
		tgn02 = Cou("TG02",tg02,tgnu02);
		tgn03 = Cou("TG03",tg03,tgnu03);
		tgn04 = Cou("TG04",tg04,tgnu04);
		tgn05 = Cou("TG05",tg05,tgnu05);
		tgn06 = Cou("TG06",tg06,tgnu06);
		tgn07 = Cou("TG07",tg07,tgnu07);
		tgn08 = Cou("TG08",tg08,tgnu08);
		tgn09 = Cou("TG09",tg09,tgnu09);
		tgn10 = Cou("TG10",tg10,tgnu10);
		tgn11 = Cou("TG11",tg11,tgnu11);
		tgn12 = Cou("TG12",tg12,tgnu12);
	}
	public static int Cou(string tag,GameObject tg,GameObject tgnu)
	{
		// Counts active objects carrying the tag; three tagged TG04 objects give 3 and the text 3,
		// while a count of zero hides both the icon and its number.
		int num = GameObject.FindGameObjectsWithTag(tag).Length;
		tgnu.GetComponent<TextMesh>().text = ""+num;
		if(num == 0)
		{
			tg.SetActive(false);
			tgnu.SetActive(false);
		}
		return num;
	}
	/// <summary>
	/// A counted hit of type num; types 13 to 15 are not on the list.
	/// </summary>
	void TG(int num)
	{
		if(num == 0)tgn00 = Dow(tgn00,tgnu00,tgch00);
		else if(num == 1)tgn01 = Dow(tgn01,tgnu01,tgch01);
		else if(num == 2)tgn02 = Dow(tgn02,tgnu02,tgch02);
		else if(num == 3)tgn03 = Dow(tgn03,tgnu03,tgch03);
		else if(num == 4)tgn04 = Dow(tgn04,tgnu04,tgch04);
		else if(num == 5)tgn05 = Dow(tgn05,tgnu05,tgch05);
		else if(num == 6)tgn06 = Dow(tgn06,tgnu06,tgch06);
		else if(num == 7)tgn07 = Dow(tgn07,tgnu07,tgch07);
		else if(num == 8)tgn08 = Dow(tgn08,tgnu08,tgch08);
		else if(num == 9)tgn09 = Dow(tgn09,tgnu09,tgch09);
		else if(num == 10)tgn10 = Dow(tgn10,tgnu10,tgch10);
		else if(num == 11)tgn11 = Dow(tgn11,tgnu11,tgch11);
		else if(num == 12)tgn12 = Dow(tgn12,tgnu12,tgch12);
	}
	int Dow(int n,GameObject tgnu,GameObject tgch)
	{
		// A count already at zero stays there, so extra hits never drive it negative or show the
		// check again.
		if(n <= 0)return n;
		n--;
		tgnu.GetComponent<TextMesh>().text = ""+n;
		// Example: 2 becomes 1 and shows 1; 1 becomes 0, shows 0 and reveals that type's check
		// mark.
		if(n == 0)
		{
			tgch.SetActive(true);
		}
		return n;
	}
}

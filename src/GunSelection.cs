/*
 * Drives a gun-selection screen: Start scales each GUITexture to the screen and shows the gun at
 * currentIndex, and Update polls mouse clicks on the buttons. The next and previous buttons move
 * the index through guns 1 to 5, and CheckIndex shows that gun's object, its text and its purchase
 * texture, then CheckLock swaps the purchase button for the equipped badge. A purchase click maps
 * the purchase texture's name to a gun number and spends the PlayerPrefs "TotalAmount" balance if
 * it covers the price, or else fades over to the store page. The store, the menu and the fades
 * wait 2.5 seconds through Invoke.
 */
using UnityEngine;


public class GunSelection : MonoBehaviour
{
    /// <summary>
    /// Starts at 1, and DisableGunObj also starts at 1, so GunObj[0] is never shown and GunObj
    /// needs at least six entries to reach index 5.
    /// </summary>
    private int currentIndex=1;
    /// <summary>
    /// GuiTextureSizer divides each design size by these, e.g. a 214-wide button on a 1920-wide
    /// screen gets 1920 * 214 / 1280 = 321 pixels.
    /// </summary>
    float buildTexPageWidth=1280;//Set this value to your GUI textures actual or setup size
    float buildTexPageHeight=800;//Set this value to your GUI textures actual or setup size
	
	public GUITexture bgTexture;
	
	public GUITexture nextGui;
	public GUITexture preGui;
	public GUITexture playGui;
	public GUITexture purchase;
	public GUITexture gunSelection ;
	public GUITexture plusSymbol ;
	public GUITexture moneyGui;
	public GUITexture goldGui ;
	public GUITexture backGui ;
	
	public GUIText GunName;
	public GUIText gunDetailText;
	public GUIText gunEDetailText;
	public GUIText moneyText;
	public GUIText goldText;
	
	public GameObject storePageObj;
	public GameObject MenuObj;
	
	public GUITexture closeGui;
	public GameObject[] GunObj;

	public Texture purchase1Tex;
	public Texture purchase2Tex;
	public Texture purchase3Tex;
	public Texture purchase4Tex;
	public Texture purchase5Tex;

	public GUITexture equippedTex ;
	void Start () 
	{
		Instantiate(Resources.Load("FadePageSytle2"));
		
		// Integer division scales fonts with screen width, e.g. 1280 / 34 gives 37.
		GunName.fontSize=Screen.width/34;
		moneyText.fontSize=Screen.width/30;
		moneyText.text=PlayerPrefs.GetInt("TotalAmount")+"";
		goldText.text=PlayerPrefs.GetInt("NoOfGold")+"";
		goldText.fontSize=Screen.width/30;
		gunDetailText.fontSize=Screen.width/36;
		gunEDetailText.fontSize=Screen.width/36;
		
		GuiTextureSizer(bgTexture,buildTexPageWidth,buildTexPageHeight);
		GuiTextureSizer(nextGui,214,64);
		GuiTextureSizer(backGui,166,98);
		GuiTextureSizer(preGui,214,64);
		GuiTextureSizer(playGui,232,28);
		GuiTextureSizer(purchase,146,61);
		GuiTextureSizer(equippedTex,203,35);
		GuiTextureSizer(gunSelection,377,41);
		GuiTextureSizer(plusSymbol,82,82);
		GuiTextureSizer(moneyGui,86,54);
		GuiTextureSizer(goldGui,71,51);
		// Runs after sizing so the first gun, its texture and its lock state are set before any
		// click.
		CheckIndex();
		SetStoreStuff();
		LoadSound();
	}
	void LoadSound()
	{
		// Reuses a MenuBg clone that already exists instead of creating a second one, and moves it
		// to the camera in both cases.
		if(GameObject.Find("MenuBg(Clone)"))
		{
			GameObject.Find("MenuBg(Clone)").transform.position=Camera.main.transform.position;
		}
		else
		{
			GameObject menuBg =Instantiate(Resources.Load("MenuBg")) as GameObject;
			menuBg.transform.position=Camera.main.transform.position;
		}
	}
	void SetStoreStuff()
	{ 
		goldText.text=PlayerPrefs.GetInt("NoOfGold")+"";	
		moneyText.text=PlayerPrefs.GetInt("TotalAmount")+"";
	}

	void Update () 
	{
		// Clicks are ignored while any of these overlay objects exists or the more-games flag is
		// set.
		if(GameObject.Find("LoginObj")==null&&GameObject.Find("MoreGameP")==null&&GameObject.Find("ExitPage")==null)
		{
			if(!MoreGameAction.ismoreGameShowing)
			{
				ButtonClick();
			}
		}
	}
	void HideStore()
	{
		Invoke("DisableStore",2.5f);
	}
	void DisableStore()
	{
		storePageObj.SetActive(false);
	}
	void LoadStore()
	{
		storePageObj.SetActive(true);
	}
	

	void ButtonClick()
	{
		// The <= 4 guard caps the index at 5 and the > 1 guard below keeps it at least 1; each
		// button is checked on its own in the same frame.
		if(nextGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && currentIndex<=4 )
		{
			currentIndex++;
			Debug.Log(currentIndex);
			CheckIndex();
		}
		if(preGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && currentIndex>1 )
		{
			currentIndex--;
			CheckIndex();
			Debug.Log(currentIndex);
		}
		if(closeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) )
		{
			// Fades now, then re-enables the menu and hides the store, each 2.5 seconds later.
			LoadPage();
			HideStore();
		}
		if(plusSymbol.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) )
		{
			HidePage();
			Invoke("LoadStore",2.5f);
		}
		// The purchase button is hidden once the shown gun is owned, so a click on an owned gun
		// does nothing.
		if(purchase.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && purchase.gameObject.activeInHierarchy )
		{
			CheckForPurchases();
		}		
		if(backGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			// Written before loading the Menu scene.
			PlayerPrefs.SetString("ComeTo","Selection");
			Application.LoadLevel("Menu");
		}

	}
	void CheckForPurchases()
	{
		// The texture name set in CheckText picks the gun; "purchase1" buys nothing.
		switch(purchase.texture.name)
		{
			case "purchase1":
			{
				break;
			}
			case "purchase2":
			{
				Debug.Log("CheckPurchase Gun 2");
				CheckPurchase(2);break;
			}
			case "purchase3":
			{
				Debug.Log("CheckPurchase Gun 3");
				CheckPurchase(3);break;
			}
			case "purchase4":
			{
				Debug.Log("CheckPurchase Gun 4");
				CheckPurchase(4);break;
			}
			case "purchase5":
			{
				Debug.Log("CheckPurchase Gun 5");
				CheckPurchase(5);break;
			}
		}
	}
	/// <summary>
	/// Prices are 10000, 25000, 30000, 40000 and 50000; e.g. a balance of 27000 for gun 2 passes
	/// 27000 &gt;= 25000 and drops to 2000.
	/// </summary>
	void  CheckPurchase(int gunNo)
	{
		switch(gunNo)
		{
			case 1:
			{
				if(PlayerPrefs.GetInt("TotalAmount")>=10000)
				{
					DeductMoneyAndUnlock(10000,1);
				}
				else
				{
					OpenStore();
				}
				break;
			}
			case 2:
			{
				if(PlayerPrefs.GetInt("TotalAmount")>=25000)
				{
					DeductMoneyAndUnlock(25000,2);
				}
				else
				{
					OpenStore();
				}
				break;
			}
			case 3:
			{
				if(PlayerPrefs.GetInt("TotalAmount")>=30000)
				{
					DeductMoneyAndUnlock(30000,3);
				}
				else
				{
					OpenStore();
				}
				break;
			}
			case 4:
			{
				if(PlayerPrefs.GetInt("TotalAmount")>=40000)
				{
					DeductMoneyAndUnlock(40000,4);
				}
				else
				{
					OpenStore();
				}
				break;
			}
			case 5:
			{
				if(PlayerPrefs.GetInt("TotalAmount")>=50000)
				{
					DeductMoneyAndUnlock(50000,5);
				}
				else
				{
					OpenStore();
				}
				break;
			}
		}
	}
	void DeductMoneyAndUnlock(int amount,int gunNo)
	{
		// Saves the new balance and the owned flag, refreshes the label, then CheckLock hides the
		// purchase button, since the flag uses the same number as currentIndex when bought through
		// the shown button.
		PlayerPrefs.SetInt("TotalAmount",PlayerPrefs.GetInt("TotalAmount")-amount);
		PlayerPrefs.SetString("isGunPurchase"+gunNo,"true");
		moneyText.text=PlayerPrefs.GetInt("TotalAmount")+"";
		CheckLock();
	}
	/// <summary>
	/// The menu fades and hides now; the store appears 2.5 seconds later.
	/// </summary>
	void OpenStore()
	{
		HidePage();
		Invoke("LoadStore",2.5f);
	}
	void LoadPage()
	{
		Instantiate(Resources.Load("FadePage"));
		Invoke("EnableMenu",2.5f);
	}
	void HidePage()
	{
		Instantiate(Resources.Load("FadePage"));
		Invoke("DisableMenu",2.5f);
	}
	void EnableMenu()
	{
		MenuObj.SetActive(true);
	}
	
	void DisableMenu()
	{
		MenuObj.SetActive(false);
	}
	/// <summary>
	/// Hides every gun first so only the selected one stays visible.
	/// </summary>
	void CheckIndex()
	{
		DisableGunObj();
		GunObj[currentIndex].SetActive(true);
		CheckText();
	}
	void CheckText()
	{
		// Label column; gunEDetailText holds the matching values, line for line.
		gunDetailText.text="TYPE\nWEIGHT\nLENGTH\nFIRING RANGE";
		switch(currentIndex)
		{
			case 1:
			{
				GunName.text="AI L96";
				gunEDetailText.text=": SNIPER RIFLE\n: 6.5Kg(14.3lb)"+"\n: 1,180 mm\n: 1,100 m";
				purchase.texture=purchase1Tex;
				break;
			}
			case 2:
			{
				GunName.text="L115 A3";
				gunEDetailText.text=": SNIPER RIFLE\n: 6.5Kg (14.3lb)"+"\n: 1,200 mm\n: 1,400 m";
				purchase.texture=purchase2Tex;
				break;
			}
			case 3:
			{
				GunName.text="SVD";
				gunEDetailText.text=": SNIPER RIFLE\n: 4.3Kg (9.48lb)"+"\n: 1,125 mm\n: 1,300 m";
				purchase.texture=purchase3Tex;
				break;
			}
			case 4:
			{
				GunName.text="SV 98";
				gunEDetailText.text=": SNIPER RIFLE\n: 5.8Kg (12.8lb)"+"\n: 1,200 mm\n: 1,500 m";
				purchase.texture=purchase4Tex;
				break;
			}
			case 5:
			{
				GunName.text="M-200";
				gunEDetailText.text=": SNIPER RIFLE\n: 14Kg (31 lb)"+"\n: 2,000 mm\n: 1,800 m";
				purchase.texture=purchase5Tex;
				break;
			}
		}
		CheckLock();
	}
	
	void CheckLock()
	{
		// Ownership is the string "true" under "isGunPurchase" plus the index; any other or
		// missing value counts as locked.
		if(	PlayerPrefs.GetString("isGunPurchase"+currentIndex)=="true" )
		{
			purchase.gameObject.SetActive(false);
			equippedTex.gameObject.SetActive(true);
		}
		else
		{
			purchase.gameObject.SetActive(true);
			equippedTex.gameObject.SetActive(false);
		}
	}
	void DisableGunObj()
	{
		for(int i=1;i<GunObj.Length;i++)
		{
			GunObj[i].SetActive(false);
		}	
	}
	/// <summary>
	/// The inset origin stays at 0,0, so only size changes; width and height scale on their own, so
	/// the shape follows the screen's aspect ratio.
	/// </summary>
	void GuiTextureSizer(GUITexture texture,float textureWidth,float textureHeight)
	{
		//This will proportionally set the users screen size according to the size configured by the developer
		texture.pixelInset = new Rect(0f,0f,Screen.width * (textureWidth/buildTexPageWidth   ),Screen.height* (textureHeight/buildTexPageHeight  ));
	}
}

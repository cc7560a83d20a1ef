/*
 * Draws the main menu screen with immediate-mode GUI and sends each button press to its target
 * page. Start sizes the shop, friend, option and exit buttons from their skin textures, adapts the
 * layout to CommonData's operator and friend settings, and decides whether the achievement hint
 * shows. OnGUI draws the background and those four buttons. A CUIFadeInOut component added in
 * Start calls OnGUI_BackAlpha, which draws the pulsing alpha background, the achievement button,
 * the hint and the operator-specific extra button. ShowMenu sets a flag that both draw methods
 * check, so while it is false only the backgrounds are drawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainPageMenu : MonoBehaviour
{
    public Texture m_tBackground;
    public Texture m_tBackgroundAlpha;
    public Texture m_tExtraBtn;


    Rect m_rShopBtn;
    Rect m_rFriendBtn;
    Rect m_rOptionBtn;
    Rect m_rExitBtn;
    /// <summary>
    /// Fixed rectangles in GUI coordinates. Start replaces m_rExtraBtn for operators other than KR
    /// and JP, and it is rebuilt every frame for EU.
    /// </summary>
    Rect m_rAchievementBtn = new Rect(180, 515, 82, 68);
    Rect m_rExtraBtn = new Rect(630, 540, 180, 38);

    GUISkin guiSkin;
    CUIFadeInOut m_uiBackAlpha;
    bool m_bShowMenu = true;
    /// <summary>
    /// Vertical position shared by the four main buttons; it is read only in Start, so changing it
    /// later does not move them.
    /// </summary>
    public int height;
    public int speed = 380;

    bool m_bShowAchievementHint = false;
    public Texture m_tAchievementHint;
    Rect m_rAchievementHint = new Rect(240, 505, 32, 32);

    void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }

    void Awake()
    {
        while (CommonData.ReadyToUse == false)
            ; // busy wait
    }

	// Use this for initialization
	void Start ()
    {
        // OnGUI_BackAlpha is drawn through this component rather than from OnGUI, so the
        // achievement and extra buttons appear only while it stays attached.
        m_uiBackAlpha = gameObject.AddComponent<CUIFadeInOut>();
        m_uiBackAlpha.m_fnOnGUI = OnGUI_BackAlpha;
        m_uiBackAlpha.Hide();

        guiSkin = GetComponent<MainPage>().m_Skin;

        // Caculate the size of 4 btn
        Texture btblank;
        // Each button rect takes its size from the normal background of its skin style and its x
        // from a fixed column (140, 320, 500, 680), with all four sharing y = height.
        btblank = guiSkin.GetStyle("ShopBtn").normal.background;
        m_rShopBtn.x = 140;
        m_rShopBtn.y = height;
        m_rShopBtn.width = btblank.width;
        m_rShopBtn.height = btblank.height;

        btblank = guiSkin.GetStyle("FriendBtn").normal.background;
        m_rFriendBtn.x = 320;
        m_rFriendBtn.y = height;
        m_rFriendBtn.width = btblank.width;
        m_rFriendBtn.height = btblank.height;

        btblank = guiSkin.GetStyle("OptionBtn").normal.background;
        m_rOptionBtn.x = 500;
        m_rOptionBtn.y = height;
        m_rOptionBtn.width = btblank.width;
        m_rOptionBtn.height = btblank.height;

        btblank = guiSkin.GetStyle("ExitBtn").normal.background;
        m_rExitBtn.x = 680;
        m_rExitBtn.y = height;
        m_rExitBtn.width = btblank.width;
        m_rExitBtn.height = btblank.height;

        if(CommonData.Operator != CommonData.OPERATOR.OPERATOR_KR &&
            CommonData.Operator != CommonData.OPERATOR.OPERATOR_JP)
        {
            m_rExtraBtn.x = 680;
            m_rExtraBtn.y = 515;
            m_rExtraBtn.width = 189;
            m_rExtraBtn.height = 67;
        }
        
        // With friends off, the friend button is not drawn, so the option button moves to 410 to
        // close the gap while exit stays at 680.
        if (CommonData.UseFriend == false)
        {
            m_rOptionBtn.x = 410;
            m_rExitBtn.x = 680;
        }
        
        if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
        {
            m_tExtraBtn = Resources.Load("ScenePageData/MainPage/OperatorBased/EU/thumbr-T") as Texture2D;
        }

        // The hint shows when at least one loaded achievement has no AchievementReceived key. For
        // example, an entry with id 7 and no AchievementReceived7 key turns it on, and the loop
        // stops at that first entry.
        List<AchievementTableEntry> AllAchievement = new List<AchievementTableEntry>();
        AchievementCheck.LoadAchievementFromPlayerPrefs(AllAchievement, null);

        foreach (AchievementTableEntry data in AllAchievement)
        {
            string keyName = "AchievementReceived" + data.m_iID;
            if (!MPlayerPrefab.HasKey(keyName))
            {
                m_bShowAchievementHint = true;
                break;
            }

        }

        AllAchievement.Clear();
    }

    // Update is called once per frame
    void Update()
    {       

    }

    void OnGUI()
    {
        GUI.skin = guiSkin;
        GUI.matrix = CUICommon.GUIMatrix;
        useGUILayout = false;
        // The background is drawn before the m_bShowMenu check so it stays visible while the menu
        // is hidden.
        GUI.DrawTexture(new Rect(0, 0, m_tBackground.width, m_tBackground.height), m_tBackground);
        if (m_bShowMenu == false)
            return;

        if (GUI.Button(m_rShopBtn, string.Empty, "ShopBtn"))
        {
            // Every page switch follows the same order: store the target in NextLoadingPage, close
            // ads when UseMADS is set, then load LoadingPage.
            MPlayerPrefab.SetString("NextLoadingPage", "ShopPage");
            if (CommonData.UseMADS)
            {
                EUAdPlayer.Instance.CloseAds();
            }

            CommonData.LoadScene("LoadingPage");
        }

        // UseFriend is checked first, so with friends off the button is neither drawn nor
        // clickable. A press then checks internet, Game Center login and K1 server login in that
        // order, and it opens the friend page only when all three pass.
        if (CommonData.UseFriend && GUI.Button(m_rFriendBtn, string.Empty, "FriendBtn"))
        {
            if (!DBCommon.IsConnectedToInternet)
            {
                ServerInterface.MessageBox(CommonData.UIContent(100013), CommonData.UIContent(100014));
            }
            else if (!K1DBRequest.IsLoggedInGameCenter)
            {
                if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
                    IFacebook.Instance.StartAuthorize();
                else
                    CUISystemMsg.Popup(100015); // you have to sign-in to game center to use Friend
            }
            else if (!K1DBRequest.IsLoggedInK1Server)
            {
                K1DBRequest.Login();
                CUISystemMsg.Popup(100012); // now try to connect to db server
            }
            else
            {
                MPlayerPrefab.SetString("NextLoadingPage", "FriendPage");
                if (CommonData.UseMADS)
                {
                    EUAdPlayer.Instance.CloseAds();
                }

                CommonData.LoadScene("LoadingPage");
            }
        }
        if (GUI.Button(m_rOptionBtn, string.Empty, "OptionBtn"))
        {
            MPlayerPrefab.SetString("NextLoadingPage", "OptionPage");
            if (CommonData.UseMADS)
            {
                EUAdPlayer.Instance.CloseAds();
            }

            CommonData.LoadScene("LoadingPage");
        }
        if (GUI.Button(m_rExitBtn, string.Empty, "ExitBtn"))
        {
            // Player prefs are saved before leaving. The MM operator exits through the billing
            // plugin's exit UI instead of Application.Quit.
            MPlayerPrefab.Save();
            if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_MM)
            {
                CmBillingAndroid.Instance.ExitWithUI();
            }
            else
            {
                Application.Quit();
            }
        }        

    }

    void OnGUI_BackAlpha(float fFadeFactor)
    {
        // show initial menu for alpha background
        GUI.skin = guiSkin;
        GUI.DrawTexture(new Rect(0, 0, m_tBackgroundAlpha.width, m_tBackgroundAlpha.height), m_tBackgroundAlpha);
        // Reaching either end of the fade starts the opposite fade with a random value clamped to
        // 0.1 through 1, so the alpha background keeps pulsing at a varying pace.
        if (fFadeFactor <= 0f)
            m_uiBackAlpha.FadeIn(Mathf.Clamp(Random.value, 0.1f, 1f));
        else if (fFadeFactor >= 1f)
            m_uiBackAlpha.FadeOut(Mathf.Clamp(Random.value, 0.1f, 1f));
        GUI.color = Color.white;

        if (m_bShowMenu == false)
            return;

        if (GUI.Button(m_rAchievementBtn, string.Empty, "AchievementBtn"))
        {
            MPlayerPrefab.SetString("NextLoadingPage", "AchievementViewPage");
            if (CommonData.UseMADS)
            {
                EUAdPlayer.Instance.CloseAds();
            }

            CommonData.LoadScene("LoadingPage");            
        }

        if (m_bShowAchievementHint == true)
        {
            GUI.DrawTexture(m_rAchievementHint, m_tAchievementHint);
        }


        // KR and JP get a link button, EU an ad-register image button, and every other operator
        // except WO the ISLogoBtn link; WO shows no extra button.
        if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR ||
            CommonData.Operator == CommonData.OPERATOR.OPERATOR_JP)
        {
            if (GUI.Button(m_rExtraBtn, string.Empty, "ExtraBtn"))
            {
                Application.OpenURL("http://m.promo-games.example");
            }
        }
        else if (CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
        {
            // Rebuilt every frame from the exit button and the loaded texture. With the exit
            // button at x 680 and y equal to height, it sits at x 730, 150 above height.
            m_rExtraBtn = new Rect(m_rExitBtn.x + 50, m_rExitBtn.y - 150, m_tExtraBtn.width, m_tExtraBtn.height);
            GUI.DrawTexture(m_rExtraBtn, m_tExtraBtn);    

            if( GUI.Button(m_rExtraBtn, string.Empty, GUIStyle.none))
            {
                EUAdPlayer.Instance.ButtonRegister();
            }
        }
        else if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_WO)
        {
            if (GUI.Button(m_rExtraBtn, string.Empty, "ISLogoBtn"))
            {
                Application.OpenURL("http://www.publisher-site.example");
            }   
        }

    }

    public void ShowMenu(bool b)
    {
        m_bShowMenu = b;
    }
}

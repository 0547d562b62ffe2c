/*
 * Runs the shop screen: switches between the diamond, coin and ball tabs, shows the stored coin
 * and diamond totals, and lets the player buy and equip one of seven ball skins or the default
 * ball. All lasting state lives in PlayerPrefs under TotalCoins, TotalDiamonds, SelectedBall and
 * Ball1 to Ball7, and a skin counts as owned only when its key holds exactly "Unlocked". A ball
 * button calls selectBallN. For a locked ball this opens a confirmation popup, whose confirm step,
 * selectBallConfirm, spends 3000 coins and calls selectBallN again. For an owned ball it equips at
 * once. Start calls selectBall to restore the saved choice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The public methods serve as UI button callbacks. The GameObject fields are only shown or hidden
/// with SetActive, except shopCoins and shopDiamonds, whose Text components receive the totals.
/// </summary>
public class ShopHandle : MonoBehaviour
{
    public static ShopHandle Instance;
    /// <summary>
    /// These are the three tab bodies inside shopPanel, and each display method leaves exactly one
    /// of them active.
    /// </summary>
    public GameObject shopPanel, diamondPanel, coinPanel, ballPanel;
    /// <summary>
    /// These are the tab button states in On/Off pairs. Each display method turns on the On object
    /// of the shown tab and the Off objects of the other two, so each pair has one active member
    /// afterwards.
    /// </summary>
    public GameObject diamondOn, diamondOff, coinOn, coinOff, ballOn, ballOff;
    /// <summary>
    /// showCoinsDiamonds calls GetComponent&lt;Text&gt;() on both of these objects, so each must
    /// carry a UnityEngine.UI.Text component.
    /// </summary>
    public GameObject shopCoins, shopDiamonds;
    /// <summary>
    /// This popup is shown when a locked ball is clicked with fewer than 3000 coins, and every tab
    /// switch hides it.
    /// </summary>
    public GameObject coinsPurchasePopup;
    /// <summary>
    /// This is the popup that asks the player to confirm spending 3000 coins on a locked ball.
    /// selectBallConfirm acts on whichever ball last set ballClicked, and for balls 1 to 7 it hides
    /// this popup when done.
    /// </summary>
    public GameObject ballConfirmUnlockPopup;
    /// <summary>
    /// These are the "use" buttons, one per ball. Each is shown for an owned ball that is not
    /// equipped and hidden for the equipped one, so the player can switch between owned balls.
    /// </summary>
    public GameObject useDefault;
    public GameObject useBall1;
    public GameObject useBall2;
    public GameObject useBall3;
    public GameObject useBall4;
    public GameObject useBall5;
    public GameObject useBall6;
    public GameObject useBall7;

    /// <summary>
    /// These are the price markers for balls 1 to 7. Selection methods only ever hide them and
    /// never show one again, so a locked ball keeps its marker until it is owned.
    /// </summary>
    public GameObject coin1, coin2, coin3, coin4, coin5, coin6, coin7;
    /// <summary>
    /// These are the equipped indicators. The method that equips a ball turns its own indicator on
    /// and turns off those of the default ball and of each owned skin, so only one shows, provided
    /// the indicators of unowned skins start hidden.
    /// </summary>
    public GameObject usingDefault, usingBall1, usingBall2, usingBall3, usingBall4, usingBall5, usingBall6, usingBall7;

    private string selectedBall;
    /// <summary>
    /// This holds the ball last chosen through a select method: 0 for the default ball, 1 to 7 for
    /// the skins. selectBallConfirm switches on it, which links a click to the later confirmation.
    /// Before any selection it keeps the int default of 0, which the confirm step treats as the
    /// default ball.
    /// </summary>
    private int ballClicked;
    /// <summary>
    /// Restores the saved selection once the scene starts, so the use, using and price markers
    /// match PlayerPrefs before the player touches anything.
    /// </summary>
    void Start()
    {
        selectBall();
    }

    void Update()
    {

    }

    /// <summary>
    /// Opens the shop on its diamond tab. It hides the coins popup, activates shopPanel,
    /// diamondPanel and the diamond On state, and puts the coin and ball tabs into their Off state.
    /// It then rereads the totals, so the labels reflect the current PlayerPrefs values.
    /// </summary>
    public void displayDiamondPanel()
    {
        coinsPurchasePopup.SetActive(false);
        shopPanel.SetActive(true);
        diamondPanel.SetActive(true);
        diamondOn.SetActive(true);
        diamondOff.SetActive(false);
        coinPanel.SetActive(false);
        coinOn.SetActive(false);
        coinOff.SetActive(true);
        ballPanel.SetActive(false);
        ballOn.SetActive(false);
        ballOff.SetActive(true);
        showCoinsDiamonds();
    }

    /// <summary>
    /// Follows the same pattern as displayDiamondPanel, with the coin tab as the active one and the
    /// diamond and ball tabs switched off.
    /// </summary>
    public void displayCoinPanel()
    {
        coinsPurchasePopup.SetActive(false);
        shopPanel.SetActive(true);
        diamondPanel.SetActive(false);
        diamondOn.SetActive(false);
        diamondOff.SetActive(true);
        coinPanel.SetActive(true);
        coinOn.SetActive(true);
        coinOff.SetActive(false);
        ballPanel.SetActive(false);
        ballOn.SetActive(false);
        ballOff.SetActive(true);
        showCoinsDiamonds();
    }

    /// <summary>
    /// Follows the same pattern, with the ball tab active. The ball markers are not rebuilt here;
    /// selectBall, selectDefaultBall and the selectBallN methods set them.
    /// </summary>
    public void displayBallPanel()
    {
        coinsPurchasePopup.SetActive(false);
        shopPanel.SetActive(true);
        diamondPanel.SetActive(false);
        diamondOn.SetActive(false);
        diamondOff.SetActive(true);
        coinPanel.SetActive(false);
        coinOn.SetActive(false);
        coinOff.SetActive(true);
        ballPanel.SetActive(true);
        ballOn.SetActive(true);
        ballOff.SetActive(false);
        showCoinsDiamonds();
    }

    /// <summary>
    /// Reads both totals from PlayerPrefs on every call instead of caching them, so after a
    /// purchase the labels show the reduced balance once this runs. A missing key reads as 0, by
    /// PlayerPrefs' default for GetInt, so a fresh install shows 0 for both.
    /// </summary>
    public void showCoinsDiamonds()
    {
        // Concatenating with string.Empty converts the int to its decimal text, so 4500 becomes
        // "4500".
        shopCoins.GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins") + string.Empty;
        shopDiamonds.GetComponent<Text>().text = PlayerPrefs.GetInt("TotalDiamonds") + string.Empty;
    }

    /// <summary>
    /// Only toggles the popup and writes no PlayerPrefs value. That is why a selectBallN method
    /// that checks the unlock flag again right after calling this sees the same result.
    /// </summary>
    public void showBallConfirm()
    {
        ballConfirmUnlockPopup.SetActive(true);
    }

    /// <summary>
    /// Hides the confirmation without touching ballClicked or the coin total, so cancelling spends
    /// nothing. A later confirm still acts on the stored ballClicked.
    /// </summary>
    public void closeBallConfirm()
    {
        ballConfirmUnlockPopup.SetActive(false);
    }

    /// <summary>
    /// Completes a purchase or equip for the ball stored in ballClicked. For a locked skin it
    /// records the skin as selected, subtracts 3000 from TotalCoins and saves. It then marks the
    /// skin Unlocked and calls the matching selectBallN, which now takes its owned path to equip
    /// the skin and refresh the markers and totals, and finally it hides the popup. Example: with
    /// TotalCoins 4500, Ball3 locked and ballClicked 3, TotalCoins becomes 1500, Ball3 becomes
    /// "Unlocked", and selectBall3 equips it and saves.
    /// </summary>
    public void selectBallConfirm()
    {
        switch (ballClicked)
        {
            // The default ball costs nothing, so this case only equips it. Unlike cases 1 to 7, it
            // does not hide ballConfirmUnlockPopup.
            case 0:
                PlayerPrefs.SetString("SelectedBall", "default");
                selectDefaultBall();
                break;
            // Cases 1 to 7 share one shape and differ only in their Ball key, their selectBallN
            // method and the stored selection name. Each charges the same 3000.
            case 1:
                // Guards the charge: a skin already marked Unlocked skips the deduction, so
                // confirming twice for the same skin charges only once.
                if (PlayerPrefs.GetString("Ball1") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball1");
                    // The subtraction does not check the balance itself. The 3000 threshold is
                    // checked in selectBall1 before the confirmation popup can open.
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                // The flag must be set before selectBall1 runs, because that method equips only
                // when the flag reads "Unlocked". Without it, the method would open a popup again
                // instead of equipping.
                PlayerPrefs.SetString("Ball1", "Unlocked");
                selectBall1();
                // Hidden after the equip, so the popup closes once both the charge and the marker
                // updates are done.
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case 2:
                if (PlayerPrefs.GetString("Ball2") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball2");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball2", "Unlocked");
                selectBall2();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case 3:
                if (PlayerPrefs.GetString("Ball3") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball3");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball3", "Unlocked");
                selectBall3();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case 4:
                if (PlayerPrefs.GetString("Ball4") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball4");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball4", "Unlocked");
                selectBall4();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case 5:
                if (PlayerPrefs.GetString("Ball5") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball5");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball5", "Unlocked");
                selectBall5();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case 6:
                if (PlayerPrefs.GetString("Ball6") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball6");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball6", "Unlocked");

                selectBall6();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case 7:
                if (PlayerPrefs.GetString("Ball7") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball7");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball7", "Unlocked");

                selectBall7();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            // Any other ballClicked value does nothing. The shown methods only ever assign 0 to 7.
            default:
                break;
        }
    }

    /// <summary>
    /// Applies the saved SelectedBall value to the UI, and Start calls it once. It mirrors
    /// selectBallConfirm but is keyed by the saved name instead of ballClicked. Any value other
    /// than "default" or "ball1" to "ball7" falls to the default case, which leaves the scene's
    /// markers as they were placed.
    /// </summary>
    public void selectBall()
    {
        switch (PlayerPrefs.GetString("SelectedBall"))
        {
            // Stores "default" again and equips it. selectDefaultBall writes and saves the same
            // value once more.
            case "default":
                PlayerPrefs.SetString("SelectedBall", "default");

                selectDefaultBall();
                break;

            // Cases "ball1" to "ball7" run the same steps with their own keys. Example: with
            // SelectedBall "ball2" and Ball2 already "Unlocked", there is no charge, and
            // selectBall2 takes its owned path and rebuilds the markers around ball 2.
            case "ball1":
                // If the saved selection names a skin whose flag is not "Unlocked", this charges
                // 3000 coins and saves before setting the flag. These are the same steps
                // selectBallConfirm performs for a new purchase.
                if (PlayerPrefs.GetString("Ball1") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball1");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                // Setting the flag first makes the following selectBall1 call pass its gate
                // regardless of the balance and take the owned path.
                PlayerPrefs.SetString("Ball1", "Unlocked");

                selectBall1();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case "ball2":
                if (PlayerPrefs.GetString("Ball2") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball2");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball2", "Unlocked");

                selectBall2();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case "ball3":
                if (PlayerPrefs.GetString("Ball3") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball3");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball3", "Unlocked");

                selectBall3();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case "ball4":
                if (PlayerPrefs.GetString("Ball4") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball4");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball4", "Unlocked");
                selectBall4();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case "ball5":
                if (PlayerPrefs.GetString("Ball5") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball5");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball5", "Unlocked");

                selectBall5();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case "ball6":
                if (PlayerPrefs.GetString("Ball6") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball6");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball6", "Unlocked");

                selectBall6();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            case "ball7":
                if (PlayerPrefs.GetString("Ball7") != "Unlocked")
                {
                    PlayerPrefs.SetString("SelectedBall", "ball7");
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3000);
                    PlayerPrefs.Save();
                }
                PlayerPrefs.SetString("Ball7", "Unlocked");

                selectBall7();
                ballConfirmUnlockPopup.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Equips the free default ball. It records index 0, shows the default's using marker and hides
    /// its use button. For each owned skin it then shows the use button and hides the using and
    /// price markers, while locked skins are left untouched. Finally it stores "default", saves,
    /// and raises SwipeScript.isBallChanged. Unlike the skin methods, it has no coin check and no
    /// popup.
    /// </summary>
    public void selectDefaultBall()
    {
        ballClicked = 0;
        usingDefault.SetActive(true);
        useDefault.SetActive(false);
        // Each check reads the flag fresh from PlayerPrefs. Only the exact string "Unlocked"
        // counts as owned, so any other stored value leaves that skin's markers as they were.
        if (PlayerPrefs.GetString("Ball1") == "Unlocked")
        {
            useBall1.SetActive(true);
            usingBall1.SetActive(false);
            coin1.SetActive(false);
        }
        if (PlayerPrefs.GetString("Ball2") == "Unlocked")
        {
            useBall2.SetActive(true);
            usingBall2.SetActive(false);
            coin2.SetActive(false);
        }
        if (PlayerPrefs.GetString("Ball3") == "Unlocked")
        {
            useBall3.SetActive(true);
            usingBall3.SetActive(false);
            coin3.SetActive(false);
        }
        if (PlayerPrefs.GetString("Ball4") == "Unlocked")
        {
            useBall4.SetActive(true);
            usingBall4.SetActive(false);
            coin4.SetActive(false);
        }
        if (PlayerPrefs.GetString("Ball5") == "Unlocked")
        {
            useBall5.SetActive(true);
            usingBall5.SetActive(false);
            coin5.SetActive(false);
        }
        if (PlayerPrefs.GetString("Ball6") == "Unlocked")
        {
            useBall6.SetActive(true);
            usingBall6.SetActive(false);
            coin6.SetActive(false);
        }
        if (PlayerPrefs.GetString("Ball7") == "Unlocked")
        {
            useBall7.SetActive(true);
            usingBall7.SetActive(false);
            coin7.SetActive(false);
        }
        PlayerPrefs.SetString("SelectedBall", "default");
        // PlayerPrefs.Save writes modified preferences to disk now instead of waiting for
        // application quit, so the choice persists even if the app does not exit normally.
        PlayerPrefs.Save();
        // This static flag on SwipeScript is set to true after each equip, here and in every
        // selectBallN owned path. No shown method sets it back to false.
        SwipeScript.isBallChanged = true;
    }

    /// <summary>
    /// Entry point for ball 1's button. The gate lets through an owned skin or a balance of at
    /// least 3000, and anything else opens the coins purchase popup. For a locked skin that passes,
    /// it stores ballClicked 1 and opens the confirmation, leaving the charge and equip to
    /// selectBallConfirm. For an owned skin it equips immediately. Example: TotalCoins 2999 with
    /// Ball1 locked opens the coins popup, while 3000 opens the confirmation.
    /// </summary>
    public void selectBall1()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball1") == "Unlocked")
        {
            // Set before the branch, so that selectBallConfirm knows which skin to charge for and
            // equip.
            ballClicked = 1;
            if (PlayerPrefs.GetString("Ball1") != "Unlocked")
            {
                showBallConfirm();
            }
            else if (PlayerPrefs.GetString("Ball1") == "Unlocked")
            {
                // Owned path: records the choice, then rebuilds the markers so ball 1 shows as in
                // use. Every other owned ball, the default included, gets its use button.
                PlayerPrefs.SetString("SelectedBall", "ball1");
                usingBall1.SetActive(true);
                coin1.SetActive(false);

                // The default ball has no ownership flag, so its use button is shown without a
                // check.
                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                useBall1.SetActive(false);
                // Locked skins are skipped, so their price markers and buttons keep their current
                // state.
                if (PlayerPrefs.GetString("Ball2") == "Unlocked")
                {
                    useBall2.SetActive(true);
                    usingBall2.SetActive(false);
                    coin2.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball3") == "Unlocked")
                {
                    useBall3.SetActive(true);
                    usingBall3.SetActive(false);
                    coin3.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball4") == "Unlocked")
                {
                    useBall4.SetActive(true);
                    usingBall4.SetActive(false);
                    coin4.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball5") == "Unlocked")
                {
                    useBall5.SetActive(true);
                    usingBall5.SetActive(false);
                    coin5.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball6") == "Unlocked")
                {
                    useBall6.SetActive(true);
                    usingBall6.SetActive(false);
                    coin6.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball7") == "Unlocked")
                {
                    useBall7.SetActive(true);
                    usingBall7.SetActive(false);
                    coin7.SetActive(false);
                }
                // Rereads the totals. After a purchase through selectBallConfirm, this shows the
                // reduced balance.
                showCoinsDiamonds();
                SwipeScript.isBallChanged = true;
            }
            // Runs on both branches. On the confirmation branch nothing has been written here, so
            // it only persists earlier writes.
            PlayerPrefs.Save();


        }
        else
        {
            // Reached when the skin is locked and the balance is below 3000. ballClicked keeps its
            // previous value, because it is only assigned inside the gate.
            showCoinsPurchasePopup();
        }
    }

    /// <summary>
    /// Same flow as selectBall1, for ball 2. The owned check is a second if rather than else-if,
    /// which behaves the same because showBallConfirm changes no PlayerPrefs value.
    /// </summary>
    public void selectBall2()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball2") == "Unlocked")
        {
            ballClicked = 2;
            if (PlayerPrefs.GetString("Ball2") != "Unlocked")
            {
                showBallConfirm();
            }

            // When the flag reads "Unlocked" here, the same flag was "Unlocked" for the check
            // above. So at most one of the two branches runs per click.
            if (PlayerPrefs.GetString("Ball2") == "Unlocked")
            {
                PlayerPrefs.SetString("SelectedBall", "ball2");

                usingBall2.SetActive(true);
                coin2.SetActive(false);

                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                if (PlayerPrefs.GetString("Ball1") == "Unlocked")
                {
                    useBall1.SetActive(true);
                    usingBall1.SetActive(false);
                    coin1.SetActive(false);
                }
                useBall2.SetActive(false);
                if (PlayerPrefs.GetString("Ball3") == "Unlocked")
                {
                    useBall3.SetActive(true);
                    usingBall3.SetActive(false);
                    coin3.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball4") == "Unlocked")
                {
                    useBall4.SetActive(true);
                    usingBall4.SetActive(false);
                    coin4.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball5") == "Unlocked")
                {
                    useBall5.SetActive(true);
                    usingBall5.SetActive(false);
                    coin5.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball6") == "Unlocked")
                {
                    useBall6.SetActive(true);
                    usingBall6.SetActive(false);
                    coin6.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball7") == "Unlocked")
                {
                    useBall7.SetActive(true);
                    usingBall7.SetActive(false);
                    coin7.SetActive(false);
                }
                // Rewrites the flag that this branch just found set, so the stored value does not
                // change.
                PlayerPrefs.SetString("Ball2", "Unlocked");
                showCoinsDiamonds();
                SwipeScript.isBallChanged = true;
            }
            PlayerPrefs.Save();



        }
        else
        {
            showCoinsPurchasePopup();
        }
    }

    /// <summary>
    /// Same flow as selectBall1, for ball 3. The markers are rebuilt around ball 3, and its own use
    /// button is hidden between the blocks for balls 2 and 4.
    /// </summary>
    public void selectBall3()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball3") == "Unlocked")
        {
            ballClicked = 3;
            if (PlayerPrefs.GetString("Ball3") != "Unlocked")
            {
                showBallConfirm();
            }
            else if (PlayerPrefs.GetString("Ball3") == "Unlocked")
            {
                PlayerPrefs.SetString("SelectedBall", "ball3");

                usingBall3.SetActive(true);
                coin3.SetActive(false);

                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                if (PlayerPrefs.GetString("Ball1") == "Unlocked")
                {
                    useBall1.SetActive(true);
                    usingBall1.SetActive(false);
                    coin1.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball2") == "Unlocked")
                {
                    useBall2.SetActive(true);
                    usingBall2.SetActive(false);
                    coin2.SetActive(false);
                }
                // Hidden without a flag check, because this branch only runs when ball 3 is owned.
                useBall3.SetActive(false);
                if (PlayerPrefs.GetString("Ball4") == "Unlocked")
                {
                    useBall4.SetActive(true);
                    usingBall4.SetActive(false);
                    coin4.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball5") == "Unlocked")
                {
                    useBall5.SetActive(true);
                    usingBall5.SetActive(false);
                    coin5.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball6") == "Unlocked")
                {
                    useBall6.SetActive(true);
                    usingBall6.SetActive(false);
                    coin6.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball7") == "Unlocked")
                {
                    useBall7.SetActive(true);
                    usingBall7.SetActive(false);
                    coin7.SetActive(false);
                }
                PlayerPrefs.SetString("Ball3", "Unlocked");
                showCoinsDiamonds();
                SwipeScript.isBallChanged = true;
            }
            PlayerPrefs.Save();
        }
        else
        {
            showCoinsPurchasePopup();
        }
    }

    /// <summary>
    /// Same flow as selectBall1, for ball 4. Its owned path saves inside the branch and again after
    /// it, which writes the same data twice.
    /// </summary>
    public void selectBall4()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball4") == "Unlocked")
        {
            ballClicked = 4;
            if (PlayerPrefs.GetString("Ball4") != "Unlocked")
            {
                showBallConfirm();
            }
            else if (PlayerPrefs.GetString("Ball4") == "Unlocked")
            {
                PlayerPrefs.SetString("SelectedBall", "ball4");

                usingBall4.SetActive(true);
                coin4.SetActive(false);

                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                if (PlayerPrefs.GetString("Ball1") == "Unlocked")
                {
                    useBall1.SetActive(true);
                    usingBall1.SetActive(false);
                    coin1.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball2") == "Unlocked")
                {
                    useBall2.SetActive(true);
                    usingBall2.SetActive(false);
                    coin2.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball3") == "Unlocked")
                {
                    useBall3.SetActive(true);
                    usingBall3.SetActive(false);
                    coin3.SetActive(false);
                }
                useBall4.SetActive(false);
                if (PlayerPrefs.GetString("Ball5") == "Unlocked")
                {
                    useBall5.SetActive(true);
                    usingBall5.SetActive(false);
                    coin5.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball6") == "Unlocked")
                {
                    useBall6.SetActive(true);
                    usingBall6.SetActive(false);
                    coin6.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball7") == "Unlocked")
                {
                    useBall7.SetActive(true);
                    usingBall7.SetActive(false);
                    coin7.SetActive(false);
                }
                PlayerPrefs.SetString("Ball4", "Unlocked");
                showCoinsDiamonds();
                // This save and the one after the branch both run on the owned path; only the
                // outer one runs on the confirmation path.
                PlayerPrefs.Save();
                SwipeScript.isBallChanged = true;
            }
            PlayerPrefs.Save();
        }
        else
        {
            showCoinsPurchasePopup();
        }
    }

    /// <summary>
    /// Same flow as selectBall1, for ball 5, including the double save on the owned path seen in
    /// selectBall4.
    /// </summary>
    public void selectBall5()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball5") == "Unlocked")
        {
            ballClicked = 5;
            if (PlayerPrefs.GetString("Ball5") != "Unlocked")
            {
                showBallConfirm();
            }
            else if (PlayerPrefs.GetString("Ball5") == "Unlocked")
            {
                PlayerPrefs.SetString("SelectedBall", "ball5");

                usingBall5.SetActive(true);
                coin5.SetActive(false);

                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                if (PlayerPrefs.GetString("Ball1") == "Unlocked")
                {
                    useBall1.SetActive(true);
                    usingBall1.SetActive(false);
                    coin1.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball2") == "Unlocked")
                {
                    useBall2.SetActive(true);
                    usingBall2.SetActive(false);
                    coin2.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball3") == "Unlocked")
                {
                    useBall3.SetActive(true);
                    usingBall3.SetActive(false);
                    coin3.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball4") == "Unlocked")
                {
                    useBall4.SetActive(true);
                    usingBall4.SetActive(false);
                    coin4.SetActive(false);
                }
                // Hidden without a flag check, because this branch only runs when ball 5 is owned.
                useBall5.SetActive(false);
                if (PlayerPrefs.GetString("Ball6") == "Unlocked")
                {
                    useBall6.SetActive(true);
                    usingBall6.SetActive(false);
                    coin6.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball7") == "Unlocked")
                {
                    useBall7.SetActive(true);
                    usingBall7.SetActive(false);
                    coin7.SetActive(false);
                }
                PlayerPrefs.SetString("Ball5", "Unlocked");
                showCoinsDiamonds();
                PlayerPrefs.Save();
                SwipeScript.isBallChanged = true;
            }
            PlayerPrefs.Save();
        }
        else
        {
            showCoinsPurchasePopup();
        }
    }

    /// <summary>
    /// Same flow as selectBall1, for ball 6. Like selectBall2, it uses a separate owned if, which
    /// is equivalent because the confirm popup call writes nothing.
    /// </summary>
    public void selectBall6()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball6") == "Unlocked")
        {
            ballClicked = 6;
            if (PlayerPrefs.GetString("Ball6") != "Unlocked")
            {
                showBallConfirm();
            }
            if (PlayerPrefs.GetString("Ball6") == "Unlocked")
            {
                PlayerPrefs.SetString("SelectedBall", "ball6");

                usingBall6.SetActive(true);
                coin6.SetActive(false);

                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                if (PlayerPrefs.GetString("Ball1") == "Unlocked")
                {
                    useBall1.SetActive(true);
                    usingBall1.SetActive(false);
                    coin1.SetActive(false);
                }
                // This block shows ball 2's use button and hides its using marker, but leaves
                // coin2 in its current state.
                if (PlayerPrefs.GetString("Ball2") == "Unlocked")
                {
                    useBall2.SetActive(true);
                    usingBall2.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball3") == "Unlocked")
                {
                    useBall3.SetActive(true);
                    usingBall3.SetActive(false);
                    coin3.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball4") == "Unlocked")
                {
                    useBall4.SetActive(true);
                    usingBall4.SetActive(false);
                    coin4.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball5") == "Unlocked")
                {
                    useBall5.SetActive(true);
                    usingBall5.SetActive(false);
                    coin5.SetActive(false);
                }

                // Hidden without a flag check, because this branch only runs when ball 6 is owned.
                useBall6.SetActive(false);
                if (PlayerPrefs.GetString("Ball7") == "Unlocked")
                {
                    useBall7.SetActive(true);
                    usingBall7.SetActive(false);
                    coin7.SetActive(false);
                }
                PlayerPrefs.SetString("Ball6", "Unlocked");
                showCoinsDiamonds();
                PlayerPrefs.Save();
                SwipeScript.isBallChanged = true;
            }
            PlayerPrefs.Save();
        }
        else
        {
            showCoinsPurchasePopup();
        }
    }

    /// <summary>
    /// Same flow as selectBall1, for ball 7, with a separate owned if as in selectBall2. Ball 7's
    /// own use button is hidden after every other owned skin has been processed.
    /// </summary>
    public void selectBall7()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3000 || PlayerPrefs.GetString("Ball7") == "Unlocked")
        {
            ballClicked = 7;
            if (PlayerPrefs.GetString("Ball7") != "Unlocked")
            {
                showBallConfirm();
            }
            if (PlayerPrefs.GetString("Ball7") == "Unlocked")
            {
                PlayerPrefs.SetString("SelectedBall", "ball7");

                usingBall7.SetActive(true);
                coin7.SetActive(false);

                usingDefault.SetActive(false);
                useDefault.SetActive(true);
                if (PlayerPrefs.GetString("Ball1") == "Unlocked")
                {
                    useBall1.SetActive(true);
                    usingBall1.SetActive(false);
                    coin1.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball2") == "Unlocked")
                {
                    useBall2.SetActive(true);
                    usingBall2.SetActive(false);
                    coin2.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball3") == "Unlocked")
                {
                    useBall3.SetActive(true);
                    usingBall3.SetActive(false);
                    coin3.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball4") == "Unlocked")
                {
                    useBall4.SetActive(true);
                    usingBall4.SetActive(false);
                    coin4.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball5") == "Unlocked")
                {
                    useBall5.SetActive(true);
                    usingBall5.SetActive(false);
                    coin5.SetActive(false);
                }
                if (PlayerPrefs.GetString("Ball6") == "Unlocked")
                {
                    useBall6.SetActive(true);
                    usingBall6.SetActive(false);
                    coin6.SetActive(false);
                }
                // Hidden without a flag check, because this branch only runs when ball 7 is owned.
                useBall7.SetActive(false);
                PlayerPrefs.SetString("Ball7", "Unlocked");
                showCoinsDiamonds();
                PlayerPrefs.Save();
                SwipeScript.isBallChanged = true;
            }
            PlayerPrefs.Save();
        }
        else
        {
            showCoinsPurchasePopup();
        }
    }


    /// <summary>
    /// Opened by any selectBallN whose skin is locked while the balance is below 3000. Each tab
    /// display method closes it again.
    /// </summary>
    public void showCoinsPurchasePopup()
    {
        coinsPurchasePopup.SetActive(true);
    }

    /// <summary>
    /// Only hides the popup. No coins, flags or ballClicked change.
    /// </summary>
    public void closeCoinsPurchasePopup()
    {
        coinsPurchasePopup.SetActive(false);
    }

}

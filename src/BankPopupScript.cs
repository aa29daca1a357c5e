/*
 * Lets the player pick, with a slider, what share of their bank coins to take as pocket coins
 * before moving on. OnEnable loads player data and computes the cap FinalCoin. The slider shows
 * the pocket amount live. OK stores the remaining bank coins in PlayerData.Difference, saves, and
 * posts LoadNext if anything was paid.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class BankPopupScript : MonoBehaviour
{
    public Button okButton;
    public Button btnClose;
    public Scrollbar ScrollBar;
    public Text BankCoinText;
    public Text PoketCoinText;
    public Slider mainSlider;
    private PlayerDataModel PlayerData;
    /// <summary>
    /// The most the player can take: the TableCoin cap or the bank score, whichever is smaller.
    /// </summary>
    private decimal FinalCoin;
    private decimal Diffrence;
    public void ShowSettingPopup()
    {
        this.gameObject.SetActive(true);
    }

    public void HideBuyPopup()
    {
        this.gameObject.SetActive(false);

        NotificationExtensions.PostNotification(this, "HideMainOverlay");
    }

    private void OnEnable()
    {
        PlayerData = PlayerConfig.GetPlayerData();
        PoketCoinText.text = "Poket Coin : 0";
        BankCoinText.text = "Bank Coin : " + CommonUtils.getCoinsInWord(Convert.ToDecimal(PlayerData.Score));
        mainSlider.value = 25;
        string finalcoin = "999999999999999999999999999999999999999";
        // TableCoin gives the number of digits. For example, 3 gives 999. It must be between 0 and
        // 39 or Substring throws. A value over 28 digits also overflows decimal. The pay is kept
        // within the bank score.
        string total = finalcoin.Substring(0,int.Parse(PlayerData.TableCoin));

        FinalCoin = Math.Min(Convert.ToDecimal(total), Convert.ToDecimal(PlayerData.Score));

        // Needed because Start, which attaches the slider listener, runs after the first OnEnable,
        // and because FinalCoin is set only after the slider value.
        ValueChangeCheck();

    }


    void Start()
    {
        btnClose.onClick.AddListener(HideBuyPopup);

        mainSlider.onValueChanged.AddListener((float value) => {

            ValueChangeCheck();
        });

        okButton.onClick.AddListener(() => {

            decimal Getvalue = Convert.ToDecimal(mainSlider.value);
            // The slider value is read as a percentage of FinalCoin. Example: TableCoin 3 and
            // score 500 give FinalCoin 500; at 25 the pay is 125, and a Difference of 375 is
            // saved.
            decimal PaisaPay = (FinalCoin * Getvalue) / 100;
            Diffrence = Convert.ToDecimal(PlayerData.Score) - PaisaPay;
            string[] MainPrice = PaisaPay.ToString().Split('.');
            Debug.Log(MainPrice[0].ToString());
            // Only the part before '.' is kept, so fractions are dropped.
            string[] DiffrencePrice = Diffrence.ToString().Split('.');
            PlayerData.Difference = DiffrencePrice[0];
            PlayerConfig.SavePlayerData(PlayerData);
            if (PaisaPay > 0)
            {
                NotificationExtensions.PostNotification(this, "LoadNext");
                HideBuyPopup();
            }
                
        });
    }


    public void ValueChangeCheck()
    {
        decimal Getvalue = Convert.ToDecimal(mainSlider.value);
        decimal PaisaPay = (FinalCoin * Getvalue) / 100;
        Diffrence = Convert.ToDecimal(PlayerData.Score) - PaisaPay;
        string[] MainPrice = PaisaPay.ToString().Split('.');
        PoketCoinText.text = "Poket Coin : " + CommonUtils.getCoinsInWord(Convert.ToDecimal(MainPrice[0].ToString()));

        Debug.Log(MainPrice[0].ToString());
    }
}

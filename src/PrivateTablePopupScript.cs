/*
 * Lets the player either type a table code to join a private table or pick a boot amount on a
 * slider to create one. Start builds the slider range and its scale marks from the first boot
 * setting in common data. Both actions post "ShowPopup" before calling GameController. An
 * invalid-code notification, heard only while this popup is enabled, hides that popup and shows an
 * error text.
 */
using UnityEngine.UI;
using UnityEngine;
using AssemblyCSharp;
using System;

public class PrivateTablePopupScript : MonoBehaviour
{
    public Text EnterCodeText;
    public Button EnterButton;
    public Button CreateButton;

    public Button btnClose;

    public Text MessageText;

    [Header("Slider Properties")]
    public Text Text_BootAmount;
    public Slider SelectionSlider;
    public GameObject SliderHandle;
    public GameObject MeasurementTape;
    public GameObject ScalBarParent;

    /// <summary>
    /// Step between allowed boot amounts, set by SetupSliderRange. SliderButtonUp divides by it, so
    /// it must be set and non-zero before that runs.
    /// </summary>
    public decimal BootDiffrence;

    public const string PRIVATE_TABLE_CODE_INVALID = "PrivateTablePopupScript.CodeInvalid";

    // Use this for initialization
    void Start()
    {
        HideMessage();
        btnClose.onClick.AddListener(HidePrivateTablePopup);

        EnterButton.onClick.AddListener(EnterinTable);

        CreateButton.onClick.AddListener(() =>
        {
            CreaterTable();
        });
        SetupSliderRange();
    }

    private void OnEnable()
    {
        NotificationExtensions.AddObserver(this, CodeInvalid, PRIVATE_TABLE_CODE_INVALID);
    }

    private void OnDisable()
    {
        NotificationExtensions.RemoveObserver(this, CodeInvalid, PRIVATE_TABLE_CODE_INVALID);
    }

    private void CodeInvalid(object sender, object args)
    {
        // Closes the popup that was shown when the join request was sent, then shows the error in
        // MessageText.
        NotificationExtensions.PostNotification(this, "HidePopup");
        ShowMessage("Entered code is not valid");
    }

    public void ShowPrivateTablePopup()
    {
        this.gameObject.SetActive(true);
    }

    public void HidePrivateTablePopup()
    {
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "HideMainOverlay");
    }

    public void EnterinTable()
    {
        // make a service call to GameController with entered 6 digit table code

        var enteredCode = EnterCodeText.text;

        // A blank code sends nothing and shows no message.
        if ((enteredCode != null) && (!enteredCode.Equals(string.Empty)))
            {
            NotificationExtensions.PostNotification(this, "ShowPopup");
            GameController.Instance.JoinPrivateTable(enteredCode);
            }
    }

    public void CreaterTable()

        //make a service call to GameController with selected amount of boot on slider
    {

        if (Validate()) {
            NotificationExtensions.PostNotification(this, "ShowPopup");
            // Stores the raw slider value, while Validate checked Text_BootAmount; after
            // SliderButtonUp both hold the same snapped amount.
            PlayerConfig.SetCustomBootAmount(SelectionSlider.value.ToString());
            GameController.Instance.CreatePrivateTable();
        }


    }

    public bool Validate()
    {
        bool isValid = false;


        var PlayerData = PlayerConfig.GetPlayerData();
        var playerScore = Convert.ToDecimal(PlayerData.Score);

        JsonData.JsonUtils.CommonUserDataPojo commonData = PlayerConfig.GetCommonData();
        JsonData.JsonUtils.Bootsetting[] bootsetting = commonData.bootsetting;

        // Text_BootAmount is written only by SetupSliderRange and SliderButtonUp, so it holds a
        // number; Convert.ToDecimal throws on non-numeric text.
        var bootAmount = Convert.ToDecimal(Text_BootAmount.text);

        // Equal amounts pass, so a score of 500 with a boot of 500 is valid.
        if (playerScore < (bootAmount))
        {
            HidePrivateTablePopup();
            ChoosePopScript.Instance.ShowMessagePopup("You don't have enough chips to create private table with the boot amount you selected. \nPlease contact to Support Team.");
            isValid = false;
        }
        else
        {
            isValid = true;
        }

        return isValid;
    }

    public void ShowMessage()
    {
        MessageText.gameObject.SetActive(true);
    }
    public void ShowMessage(string Message)
    {
        MessageText.gameObject.SetActive(true);
        MessageText.text = Message;
    }

    public void HideMessage()
    {
        MessageText.gameObject.SetActive(false);
    }

    //********************************* Same as game boot amount ********************************************//

    public void SliderButtonUp()
    {
        decimal sliderValue = (decimal)SelectionSlider.value;
        // Snaps to the nearest multiple of BootDiffrence counted from zero. Decimal Math.Round
        // rounds halves to even, so with a step of 100, 270 becomes 300 but 250 becomes 200.
        decimal result = Math.Round(sliderValue / BootDiffrence) * BootDiffrence;

        SelectionSlider.value = (int)result;
        Text_BootAmount.text = SelectionSlider.value.ToString();
    }

    public void SetupSliderRange()
    {
        JsonData.JsonUtils.CommonUserDataPojo commonData = PlayerConfig.GetCommonData();
        JsonData.JsonUtils.Bootsetting[] bootsetting = commonData.bootsetting;

        SelectionSlider.minValue = (float)System.Convert.ToDecimal(bootsetting[0].MinBoot);
        SelectionSlider.maxValue = (float)System.Convert.ToDecimal(bootsetting[0].MaxBoot);
        BootDiffrence = System.Convert.ToDecimal(bootsetting[0].Differance);

        // Walks each step from min to max, moving the slider so the handle sits at that value,
        // then places a labelled mark under the handle. With min 100, max 500 and step 100, the
        // marks read 100, 200, 300, 400 and 500. A step of zero or less never ends the loop.
        for (decimal i = System.Convert.ToDecimal(SelectionSlider.minValue); i <= System.Convert.ToDecimal(SelectionSlider.maxValue); i += BootDiffrence)
        {
            SelectionSlider.value = (float)i;
            GameObject tapeObject = Instantiate(MeasurementTape, ScalBarParent.transform, false);
            tapeObject.transform.position = new Vector2(SliderHandle.transform.position.x, ScalBarParent.transform.position.y);
            tapeObject.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
        }

        // Resets to the minimum after the marks are placed, since the loop left the handle at the
        // last step.
        SelectionSlider.value = SelectionSlider.minValue;
        Text_BootAmount.text = SelectionSlider.value.ToString();
    }
}

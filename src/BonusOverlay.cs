/*
 * Shows and hides this object together with its ProgressLoader, optionally handing the loader a
 * message to display.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusOverlay : MonoBehaviour {

    /// <summary>
    /// Must be assigned before any method here runs, since each one calls it directly.
    /// </summary>
    public ProgressLoader ProgressLoader;
  

    /// <summary>
    /// Shows the progres.
    /// </summary>
    public void ShowProgres()
    {
        this.gameObject.SetActive(true);
        this.ProgressLoader.Show();
    }
    /// <summary>
    /// Shows the progress.
    /// </summary>
    /// <param name="Message">Message.</param>
    public void ShowProgress(string Message)
    {
        this.gameObject.SetActive(true);
        this.ProgressLoader.Show(Message);
    }

    public void HideProgress()
    {
        this.gameObject.SetActive(false);

        this.ProgressLoader.Hide();
    }
}

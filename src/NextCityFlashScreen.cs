/*
 * Shows a full-screen card for the current city. Activate fills the background sprite and city
 * name, and shows the description only for the first city. It then shows the object and switches
 * the root game state to the flash-screen state. Deactivate hides the card and sets the state back
 * to Game. It runs when the continue button is pressed, which also plays a click and notifies the
 * root game, and on every application pause callback, which also starts the music.
 */
#region Using Statements

using UnityEngine;
using UnityEngine.UI;

#endregion

/// <summary>
/// Next city flash screen.
/// </summary>
public class NextCityFlashScreen : BaseBehaviour
{
    #region Fields

    [SerializeField]
    private Button btnContinue;

    [SerializeField]
    private Image imgCityBackground;
    [SerializeField]
    private Text txtCityName;
    [SerializeField]
    private Text txtCityDescription;

    #endregion // Fields

    #region BaseBehaviour

    /// <summary>
    /// The paused flag is not checked, so both pausing and resuming close the card and start the
    /// music.
    /// </summary>
    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);

        Deactivate();

        MusicSingleton.Instance.Play();
    }

    #endregion // BaseBehaviour

    #region GameElementsManager

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        if (go.name == btnContinue.name)
        {
            Deactivate();
            AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
            RootGame.Instance.Notify(EMessage.NextCityContinueBtnPressed);
        }
    }

    #endregion // GameElementsManager

    #region Methods

    public void Activate()
    {
        City city = RootGame.Instance.City;

        // A LevelCity of 0 marks the first city. In any other city the description text is cleared
        // and its object hidden.
        bool firstCity = city.LevelCity == 0;
        string cityDescription;

        if (firstCity)
            cityDescription = city.Description;
        else
            cityDescription = string.Empty;

        // CurrentCityIndex selects from the cities sprite array, so it must be a valid index into
        // that array.
        imgCityBackground.sprite = city.cities[city.CurrentCityIndex];
        txtCityDescription.gameObject.SetActive(firstCity);
        txtCityDescription.text = cityDescription;
        txtCityName.text = city.CurrentCityName;

        gameObject.SetActive(true);

        // The state is switched only after the card is active, and Deactivate restores it to Game.
        RootGame.Instance.State = EState.FlashScreen;
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);

        RootGame.Instance.State = EState.Game;
    }

    #endregion // Methods
}

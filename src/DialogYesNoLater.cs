/*
 * Shows a native three-button rate dialog and reports the pressed button as a ResultID. Show
 * creates a new GameObject carrying this component, stores the callback and asks
 * AN_PoupsProxy.showRateDialog to display the dialog. The answer arrives later through
 * onPopUpCallBack as a button index string. That string is mapped to a ResultID and passed to the
 * callback, and then the object destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogYesNoLater : MonoBehaviour
{
    public enum ResultID
    {
        None,
        Yes = 1,
        No,
        Later
    }

    #region Private_Variables
    private Action<ResultID> _onCallback;
    #endregion

    #region Private_Variables_Static
    /// <summary>
    /// Every Show call creates its object under this same name.
    /// </summary>
    private static readonly string _nameGameObject = "AndroidRateUsPopUp";
    /// <summary>
    /// The dialog's index order differs from the enum order ("1" is Later, while Later is the
    /// enum's last value), so one cannot be cast to the other.
    /// </summary>
    private static readonly IDictionary<string, ResultID> _mapResults = new Dictionary<string, ResultID>()
    {
        { "0", ResultID.Yes },
        { "1", ResultID.Later },
        { "2", ResultID.No }
    };
    #endregion

    #region Private
    /// <summary>
    /// Any id missing from the map, such as "3", yields None. A null id would make the dictionary
    /// lookup throw.
    /// </summary>
    private ResultID GetResultIDFromString(string id)
    {
        ResultID result;

        if (_mapResults.TryGetValue(id, out result))
        {
            return result;
        }

        return ResultID.None;
    }
    #endregion

    #region Public_Static
    /// <summary>
    /// Show can be called with a null callback: the result is then dropped, but the object is still
    /// released.
    /// </summary>
    public static void Show(string title, 
                            string message, 
                            string nameYes,
                            string nameNo,
                            string nameLater, 
                            Action<ResultID> callback)
    {
        // Create game object
        DialogYesNoLater dialog = new GameObject(_nameGameObject).AddComponent<DialogYesNoLater>();

        // Add callback
        dialog._onCallback += callback;

        // Initialized dialog
        dialog.Initialized(title, message, nameYes, nameNo, nameLater);
    }
    #endregion

    #region Public
    public void Initialized(string title, 
                            string message, 
                            string nameYes,
                            string nameNo,
                            string nameLater)
    {
        AN_PoupsProxy.showRateDialog(title, 
                                     message, 
                                     nameYes, 
                                     nameLater, 
                                     nameNo, 
                                     AndroidDialogTheme.DEVICE_DEFAULT_DARK);
    }
    #endregion

    #region Public_CallBack
    public void onPopUpCallBack(string buttonIndex)
    {
        // Get result
        var result = GetResultIDFromString(buttonIndex);

        // Invoke callback if exists
        if (_onCallback != null)
        {
            // The callback runs before Release. If it throws, Release is skipped and the dialog
            // object stays in the scene.
            _onCallback(result);
        }

        // Release dialog
        Release();
    }
    #endregion

    #region Private_Methods
    private void Release()
    {
        _onCallback = null;
        DestroyObject(gameObject);
    }
    #endregion
}

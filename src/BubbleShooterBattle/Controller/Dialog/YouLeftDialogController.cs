/*
 * Makes the dialog's close button send the Close dialog action when clicked.
 */
using Renrebex.BubbleShooterBattle.GameState.DialogState;
using Renrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Renrebex.BubbleShooterBattle.Controller.Dialog
{
    public class YouLeftDialogController : DialogController
	{
	    [SerializeField]
	    private DialogActionButton CloseButton;

		protected override void Awake()
		{
			base.Awake();
		    // Registration comes after base.Awake so the base dialog setup runs first.
		    CloseButton.RegisterClick(DialogAction.Close);
		}
    }
}

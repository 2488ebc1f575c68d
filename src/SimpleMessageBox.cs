using System;
using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;

namespace AHardGameWithoutZombies
{
	/// <summary>
	/// SimpleMessageBox for XNA
	/// Shows options using Guide.BeginShowMessageBox async
	/// </summary>
	public class SimpleMessageBox
    {
		/// <summary>
		/// Static state means only one message box can be managed at a time across the game.
		/// </summary>
		static bool showing;
		//Result of dialog we want to display, null if still showing or not yet asked to show
		static int? dialogResult=null;

        public static bool Showing
        {
            get { return showing; }
            set { showing = value; }
        }

        /// <summary>
		/// Shows a dialog and waits for the user to close it. Should probably be called from Update().
		/// </summary>
		/// <param name="title">Title of message box</param>
		/// <param name="text">Body text of message box</param>
		/// <param name="buttons">List of text to put on the buttons (2 or 3 buttons)</param>
		/// <param name="focusButton">Which button to focus when showing (0 = first button)</param>
		/// <param name="icon">Icon to display</param>
		/// <returns>Null if dialog is still showing and no results are generated. Index of the button in 
		/// buttons that the user clicked on. -1 if not visible or the X button was clicked</returns>
		public static int? ShowMessageBox(String title,String text,IEnumerable<String> buttons,int focusButton,MessageBoxIcon icon) 
		{
			//If guide is visible, we cant' display message boxes
			if (Guide.IsVisible)
				return null;
			//If we have a result from a dialog, return that
			if (dialogResult != null) 
			{
				int? rc = dialogResult;
				dialogResult = null;
				showing = false;
				return rc;
			}
			// BeginShowMessageBox is asynchronous; while it is open this returns null each frame
			// instead of opening a second box.
			if (showing) //Still showing old result (Guide.BeginShowMessageBox async has not returned yet)
				return null; 
			showing = true;
			//Display a dialog if there is not a result yet		
			Guide.BeginShowMessageBox(title,text,buttons,focusButton,icon,new AsyncCallback(MessageBoxEnd),null);
			return null;
		}

		/// <summary>
		/// Callback function for Guide.BeginShowMessageBox(). Called when MessageBox is closed
		/// Sets result to -1 if not available (outside of visible screen, user clicked the X-button or something else)
		/// </summary>
		/// <param name="result">Result from guide</param>
		private static void MessageBoxEnd(IAsyncResult result) 
		{
			//Asynchronous callback, store result for main thread, default to -1 if null
			dialogResult = Guide.EndShowMessageBox(result);
			// EndShowMessageBox gives null when no button was chosen; that is stored as -1 so the
			// non-null check above still reports the dialog as closed.
			if (dialogResult == null)
				dialogResult = -1;
		}
	}
}

// Stand-in for the Xbox Guide (XNA's GamerServices: billing, sign-in and system message boxes),
// which MonoGame does not have and no package serves. The game stays a trial unless a test's own
// call sets SimulateTrialMode to false; the marketplace sells nothing; a message box is answered
// at once with its focus button.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    public static class Guide
    {
        /// <summary>
        /// True (unpaid) unless a test sets it to false.
        /// </summary>
        public static bool SimulateTrialMode = true;

        /// <summary>
        /// How many times the marketplace was asked for.
        /// </summary>
        public static int MarketplaceShown;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Task<int?> result = Task.FromResult<int?>(focusButton);
            if (callback != null)
                callback(result);
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        /// <summary>
        /// Nothing can be bought here: the game stays a trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            MarketplaceShown++;
        }
    }
}

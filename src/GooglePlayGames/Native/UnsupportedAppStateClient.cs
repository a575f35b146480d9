/*
 * Implements AppStateClient so that loading or updating any slot always throws
 * NotImplementedException, with the message given at construction as the exception text.
 */
namespace GooglePlayGames.Native
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.OurUtils;

    internal class UnsupportedAppStateClient : AppStateClient
    {
        /// <summary>
        /// Set once at construction and reused unchanged by both methods, so every failure reports
        /// the same text.
        /// </summary>
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            mMessage = Misc.CheckNotNull(message);
        }


        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }
    } // end class UnsupportedAppStateClient
} // end namespace

/*
 * Internal interface that loads or updates state in a numbered slot. Both methods take an
 * OnStateLoadedListener, and the update also passes the new data as bytes.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Native
{
    internal interface AppStateClient
    {
        /// <summary>Loads the state.</summary>
        void LoadState(int slot, OnStateLoadedListener listener);

        /// <summary>Updates the state.</summary>
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}

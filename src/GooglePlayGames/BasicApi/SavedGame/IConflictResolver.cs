/*
 * Interface with one method that receives a chosen saved-game metadata instance.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

    }
}

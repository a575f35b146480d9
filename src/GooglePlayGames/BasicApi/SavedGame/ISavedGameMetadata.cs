/*
 * Read-only saved-game properties: open flag, filename, description, cover image URL, total play
 * time and last-modified timestamp.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        string CoverImageURL { get; }

        TimeSpan TotalTimePlayed { get; }

        DateTime LastModifiedTimestamp { get; }
    }
}

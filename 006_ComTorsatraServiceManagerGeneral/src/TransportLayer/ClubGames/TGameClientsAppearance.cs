using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// How the game clients show games: the sections the operator sets, the default games list
    /// highlighting (shown while custom highlighting is off), and the table and tournament
    /// attributes the clients know.
    /// </summary>
    [Serializable]
    public class TGameClientsAppearance : TIdentifiableTransportObject
    {
        public TGameClientGamesInListHighlighting gamesInListHighlighting;

        public TGameClientGamesInListHighlighting defaultGamesInListHighlighting;

        public TGameClientGamesFilterAppearance gamesFilterAppearance;

        public TGameClientTileImagesHighlighting windfallTilesHighlighting;

        public string[] tableAttributes;

        public string[] tournamentAttributes;
    }

    /// <summary>
    /// A section of the game clients' appearance: whether the operator's settings are in use.
    /// </summary>
    [Serializable]
    public abstract class TGameClientAppearanceSection : TBaseTransportObject
    {
        public bool enabled;
    }

    /// <summary>
    /// How games are highlighted in the lobby lists, by custom tag, table attribute and tournament
    /// attribute; one entry per tag and client type.
    /// </summary>
    [Serializable]
    public class TGameClientGamesInListHighlighting : TGameClientAppearanceSection
    {
        public TTagAppearanceWithIcon[] customTags;

        public TTagAppearanceWithIcon[] tableAttributes;

        public TTagAppearanceWithIcon[] tournamentAttributes;
    }

    /// <summary>
    /// The icons of the tags in the clients' games filter, by custom tag, table attribute and
    /// tournament attribute.
    /// </summary>
    [Serializable]
    public class TGameClientGamesFilterAppearance : TGameClientAppearanceSection
    {
        public TTagAppearanceWithIcon[] customTags;

        public TTagAppearanceWithIcon[] tableAttributes;

        public TTagAppearanceWithIcon[] tournamentAttributes;
    }

    /// <summary>
    /// How a tag looks in one client type: text colour (HTML), font weight, background colour
    /// (HTML) and icon.
    /// </summary>
    [Serializable]
    public class TTagAppearanceWithIcon : TBaseTransportObject
    {
        public string tag;

        public TGuid clientType;

        public string color;

        public int weight;

        public string backgroundColor;

        public TFileStorageItem icon;
    }

    /// <summary>
    /// The windfall tiles highlighted with images, by tag; one entry per tag and client type.
    /// </summary>
    [Serializable]
    public class TGameClientTileImagesHighlighting : TGameClientAppearanceSection
    {
        public TTileImageAppearance[] tags;
    }

    /// <summary>
    /// The image of the windfall tiles of a tag in one client type.
    /// </summary>
    [Serializable]
    public class TTileImageAppearance : TBaseTransportObject
    {
        public string tag;

        public TGuid clientType;

        public TFileStorageItem image;
    }

    /// <summary>
    /// The server's ids of the client types whose appearance is set: the desktop and the mobile
    /// client.
    /// </summary>
    [Serializable]
    public class TGameClientAppearanceTypes : TBaseTransportObject
    {
        public TGuid desktopClient;

        public TGuid mobileClient;
    }
}

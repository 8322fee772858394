using UnityEngine;

public class EVVETIAVideoZone
{
    public EVVETIAVideoZoneType zoneType;
    public string zoneId = string.Empty;

    /// <summary>
    /// Pairs an AdColony zone id with its video zone type.
    /// </summary>
    public EVVETIAVideoZone( string newZoneId, EVVETIAVideoZoneType newVideoZoneType )
    {
        zoneId = newZoneId;
        zoneType = newVideoZoneType;
    }
}

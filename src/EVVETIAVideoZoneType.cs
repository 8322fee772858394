/// <summary>
/// Listed in this order: None, Interstitial, V4VC.
/// </summary>
public enum EVVETIAVideoZoneType { None, Interstitial, V4VC }

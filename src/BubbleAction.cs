/// <summary>
/// Handler of BubbleAd.EndOfbubbleEvent: the bubble whose hide animation has ended.
/// </summary>
public delegate void BubbleAction(BubbleAd bubble);

// Stand-in for the AdBuddiz SDK's AdBuddizListener: the component that receives the SDK's
// callbacks; this stand-in gets none.
public class AdBuddizListener : UnityEngine.MonoBehaviour
{
}

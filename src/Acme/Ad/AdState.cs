/*
 * Lists the lifecycle states of an ad, from idle through loading to dismissed.
 */
namespace Acme.Ad
{
    public enum AdState
    {
        Idle,
        Loading,
        Ready,
        Failed,
        Dismiss
    }
}

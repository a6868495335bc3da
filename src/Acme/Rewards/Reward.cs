namespace Acme.Rewards
{
    /// <summary>
    /// A reward given out by IRewardMagic and used up by IRewardUtilizator.
    /// </summary>
    public interface IReward
    {
    }
}

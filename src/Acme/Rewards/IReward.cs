/*
 * Reward contracts: IRewardMagic produces an array of rewards, IRewardUtilizator applies one
 * reward, and RewardType lists coin reward sizes.
 */
namespace Acme.Rewards
{
    public interface IRewardMagic
    {
        IReward[] Trick();
    }

    public interface IRewardUtilizator
    {
        void Utilize(IReward reward);
    }

    public enum RewardType
    {
        Coins,
        CoinsMedium,
        CoinsLarge,
        CoinsLarge1,
        CoinsLarge2,
        CoinsLarge3,
        CoinsLarge4,
        CoinsLarge5,
        CoinsLarge6,
    }
}

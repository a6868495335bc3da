using Zenject;

namespace Acme.Advertise
{
    /// <summary>
    /// Shows and hides the ad banner through the bound banner provider.
    /// </summary>
    public class BannerController
    {
        private readonly IBannerProvider _provider;

        [Inject]
        public BannerController(IBannerProvider provider)
        {
            _provider = provider;
        }

        public void Show()
        {
            _provider.Show();
        }

        public void Hide()
        {
            _provider.Hide();
        }
    }
}

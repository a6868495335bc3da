/*
 * Exposes music and sound volume as readable and writable floats.
 */
namespace Acme
{
    public interface IVolumeSettings
    {
        float Music { get; set; }
        float Sound { get; set; }
    }
}

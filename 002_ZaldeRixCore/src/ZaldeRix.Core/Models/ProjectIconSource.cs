/*
 * Icon origin for a project; Gallery equals Builtin and External equals Custom.
 */
namespace ZaldeRix.Core.Models
{
    public enum ProjectIconSource
    {
        Builtin,
        Custom,
        Gallery = Builtin,
        External = Custom,
    }
}

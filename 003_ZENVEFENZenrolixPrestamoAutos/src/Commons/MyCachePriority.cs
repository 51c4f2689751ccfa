/*
 * Default is 0, the value an unset field of this type holds.
 */
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public enum MyCachePriority
    {
        Default,
        NotRemovable
    }
}

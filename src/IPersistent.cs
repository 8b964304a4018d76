/*
 * Identity contract for persisted objects; an Id of zero means not yet saved.
 */
namespace Loc.HibernateMini.IFaces
{
    public interface IPersistent
    {
        int Id { get; set; }
    }
}

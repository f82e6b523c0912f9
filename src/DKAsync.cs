/*
 * Parameterless callback that returns its result as an object.
 */
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public delegate object BaseAsyncMethod();
}

/*
 * Contract for controls that expose paired BeginAsync and EndAsync calls.
 */
using System.Windows.Forms;
using Brisalin.LANLEVO.PRD.Basics.Library;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    public interface IDKControl
    {
        void BeginAsync();

        void EndAsync();        
    }
}

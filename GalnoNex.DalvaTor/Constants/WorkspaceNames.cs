/*
 * Derives from the infrastructure WorkspaceNames class and adds no members of its own.
 */
using GalnoNex.Infrastructure.Interface.Constants;


namespace GalnoNex.DalvaTor.Constants
{
    public class WorkspaceNames : GalnoNex.Infrastructure.Interface.Constants.WorkspaceNames 
    {

    }
}

/*
 * Declares the actor contract: initialise from a command, fill defaults, modify and execute a
 * parameter set.
 */
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hpdf.Actor
{
    internal interface IHpdfActor : IActor
    {
        bool Init(HpdfCommand command);
        bool GetDefault(ref TalretecParameterSet set);
        int Modify(ref TalretecParameterSet set);
        bool Execute(TalretecParameterSet set);
    }
}

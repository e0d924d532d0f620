/*
 * Builds every command as an HpdfCommand, which starts with action id -1.
 */
using Talretec.Controls;

namespace Hpdf.Actor
{
    sealed class HpdfCommandFactory : Talretec.Frame.ICommandFactory
    {
        public Command Create(string commandName)
        {
            return new HpdfCommand(commandName);
        }
    }
}

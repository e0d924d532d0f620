/*
 * Uses reflection to turn a workspace name into an instance of the class of that name in
 * Hpdf.Workspace in this assembly.
 */
using System;
using Talretec.Controls.Views;
using Talretec.Frame;

namespace Hpdf.Manager
{
    /// <summary>
    /// UX 파일이 이름으로 부르는 작업창(Hpdf.Workspace의 WorkspaceItem)을 만든다.
    /// </summary>
    sealed class HpdfWorkspaceItemFactory : IWorkspaceItemFactory
    {
        public WorkspaceItem Create(string workspaceName)
        {
            Type type = typeof(HpdfWorkspaceItemFactory).Assembly.GetType("Hpdf.Workspace." + workspaceName);
            // An unknown name, or a type not derived from WorkspaceItem, yields null.
            if (type == null || !typeof(WorkspaceItem).IsAssignableFrom(type))
                return null;

            // Passing true allows a non-public parameterless constructor.
            return Activator.CreateInstance(type, true) as WorkspaceItem;
        }
    }
}

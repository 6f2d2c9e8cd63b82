/*
 * Opens or finds a chain terminal per project id and exposes a pinned terminal.
 */
using System;

namespace ZaldeRix.Core.Scheduling
{
    public interface ITerminalCoordinator
    {
        ITerminalHandle OpenChainTerminal(Guid projectId);
        ITerminalHandle GetExistingChainTerminal(Guid projectId);
        ITerminalHandle PinnedTerminal { get; }
    }
}

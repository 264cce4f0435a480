/*
 * Queues Task-producing work, marking each item as a write or not.
 */
using System;
using System.Threading.Tasks;

namespace JalraTix.Tool.Mcp
{
    internal interface IMcpScheduler
    {
        void Post(Func<Task> work, bool isWrite);
    }
}

// Part of the Task Scheduler stand-in (see TaskService.cs): runs a program.
namespace Microsoft.Win32.TaskScheduler
{
    public class ExecAction : Action
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }

        public override TaskActionType ActionType => TaskActionType.Execute;
    }
}

// Stand-in for System.Deployment.Application.ApplicationDeployment: this program is never a ClickOnce deployment.
namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        /// <summary>
        /// False: the program runs from its own folder, not from a network deployment.
        /// </summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>
        /// Exists only for a network deployment, so reading it throws, as the framework's does.
        /// </summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        public Version CurrentVersion { get; private set; }

        public string DataDirectory { get; private set; }
    }

    public class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}

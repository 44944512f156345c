namespace Siemens.Energy.Siguard.PDP.Tools
{
    /// <summary>
    /// Strongly typed access to Resource.resx: the 16 x 16 traffic-light images.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.Energy.Siguard.PDP.Tools.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Warning { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Warning"); } }
        internal static global::System.Drawing.Bitmap Stopped { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Stopped"); } }
        internal static global::System.Drawing.Bitmap PendingUp { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PendingUp"); } }
        internal static global::System.Drawing.Bitmap Running { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Running"); } }
        internal static global::System.Drawing.Bitmap PendingDown { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PendingDown"); } }
    }
}

namespace FenleVo.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("FenleVo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap _new
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_new"); }
        }

        internal static global::System.Drawing.Bitmap key
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("key"); }
        }

        internal static global::System.Drawing.Bitmap enc
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("enc"); }
        }

        internal static global::System.Drawing.Bitmap del
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("del"); }
        }

        internal static global::System.Drawing.Bitmap up
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("up"); }
        }
    }
}

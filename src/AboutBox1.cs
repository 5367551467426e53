using System;
using System.Reflection;
using System.Windows.Forms;

namespace BranoTec
{
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            // The name and the version come from the assembly, so they follow the build.
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            this.Text = "About " + assembly.Name;
            this.labelProductName.Text = assembly.Name;
            this.labelVersion.Text = "Version " + assembly.Version;
        }
    }
}

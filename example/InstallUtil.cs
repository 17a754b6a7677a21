// The host's part of a setup's custom action, which Mono's installutil.exe lacks (README.md).
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

class InstallUtil
{
    static void Main(string[] args)
    {
        // Uninstall mode needs the first argument to be exactly "/u", and the last argument is
        // always taken as the assembly path.
        bool uninstall = args[0] == "/u";
        string path = Path.GetFullPath(args[args.Length - 1]);
        foreach (Type type in Assembly.LoadFrom(path).GetTypes())
        {
            var attribute = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
            // Types without the attribute, or with it set to false, are skipped.
            if (attribute == null || !attribute.RunInstaller) continue;
            var installer = (Installer)Activator.CreateInstance(type);
            installer.Context = new InstallContext();
            // The installer sees its assembly's location only through this context parameter.
            installer.Context.Parameters["assemblypath"] = path;
            // Only the protected after-install or after-uninstall hook runs, by reflection, with
            // an empty state dictionary.
            typeof(Installer).GetMethod(uninstall ? "OnAfterUninstall" : "OnAfterInstall", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(installer, new object[] { new Hashtable() });
        }
    }
}

using System;
using System.IO;
using Microsoft.Win32;
using System.Globalization;

namespace Siemens.Energy.SIGUARD.PDP.Tools
{
	/// <summary>Service Pack setup.</summary>
	class ServicePackSetup
	{
		public class Paths
		{
			public string install;
			public string config;
			public Paths()
			{
				install = "";
				config = "";
			}
		};

		/// <summary>Search the registry for install Path and config Path.</summary>
		static Paths readPathsFromRegistry()
		{
			Paths paths = new Paths();
			RegistryKey reg = null;
			try
			{
				RegistryKey rlm = Registry.LocalMachine;
				RegistryKey rsw = rlm.OpenSubKey("SOFTWARE");
				RegistryKey rsg = rsw.OpenSubKey("Siemens");
				reg = rsg.OpenSubKey("SIGUARD PDP");

				// Both values are forced to end in a directory separator so later string concatenation and
				// Path.Combine produce a proper directory path.
				paths.install = addBackslash(reg.GetValue("InstallPath").ToString());
				paths.config = addBackslash(reg.GetValue("ConfigPath").ToString());
			}
			catch (Exception ex) when (ex is ArgumentException || ex is NullReferenceException)
			{
				// OpenSubKey gives null for a missing key and GetValue for a missing value.
				Console.WriteLine("Missing key in Registry: HKEY_LOCAL_servername/SOFTWARE/Siemens/SIGUARD PDP/");
				return paths;
			}

			return paths;
		}

		/// <summary>Add a directory separator to path if there is none at its end. Otherwise return path.</summary>
		static string addBackslash(String path)
		{
			// An empty path stays empty, because LastIndexOf returns -1 while Length - 1 is also
			// -1, so the comparison treats it as already ending in one.
			if (path.LastIndexOf(Path.DirectorySeparatorChar) != (path.Length - 1))
			{
				path += Path.DirectorySeparatorChar;
			}
			return path;
		}

		/// <summary>Reads the version of a file.</summary>
		static String getVersion(String file)
		{
			try
			{
				System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(file);
			
				// The result is prefixed with "V" so it reads as a version in folder names.
				return "V" + fvi.FileVersion;
			}
			catch(System.IO.FileNotFoundException ex)
			{
				Console.WriteLine("Exception: file "+file+"not found");
				Console.WriteLine("Exception info: " + ex.ToString());
			}
			return "unknownVersion";
		}

		/// <summary>Recursively delete all files and subdirectories in a directory and delete the directory itself.</summary>
		static void deleteDirectory(String dir)
		{
			// Files and subdirectories are deleted bottom-up because Directory.Delete without the
			// recursive flag only removes an empty directory.
			if (Directory.Exists(dir))
			{
				Console.WriteLine("Deleting existing directory " + dir);
				foreach (String subdir in Directory.GetDirectories(dir))
				{
					// recursive call of all sub directories
					deleteDirectory(subdir);
				}
				// loop over all files and delete them
				foreach (String file in Directory.GetFiles(dir))
				{
					File.Delete(file);
				}
				Directory.Delete(dir);
			}
		}

		/// <summary>Loops over a source directory, copies all files to a target directory and saves a backup while doing it.</summary>
		static int copyTreeWithBackup(String src, String bup, String tgt)
		{
			int filesCopied = 0;
			int filesCopiedSubDir;
			String subdirName;
			// loop over all subdirectories
			foreach (String srcSubDir in Directory.GetDirectories(src))
			{ 
				// Takes the part of the path after "src\" to get the bare subdirectory name, e.g.
				// src "C:\sp\Bin" and subdir "C:\sp\Bin\de" give "de".
				subdirName = srcSubDir.Substring(src.Length + 1, srcSubDir.Length - src.Length - 1);
				// call function recursively for all sub directories
				filesCopiedSubDir = copyTreeWithBackup(Path.Combine(src,subdirName), Path.Combine(bup,subdirName), Path.Combine(tgt,subdirName));
				filesCopied += filesCopiedSubDir;
			}
			
			// loop over all files in the source directory
			foreach (String srcFile in Directory.GetFiles(src))
			{
				String fileName = Path.GetFileName(srcFile);
				String bupFile = Path.Combine(bup, fileName);
				String srcFilefull = Path.Combine(src, fileName);
				String tgtFile = Path.Combine(tgt, fileName);
				// Only files already present in the target tree are replaced; new files in the
				// service pack are skipped and not counted.
				if (File.Exists(tgtFile))
				{
					Console.WriteLine("File: " + fileName);
					// The backup subfolder is created only when a file in it is actually replaced,
					// so untouched subtrees leave no empty backup folders.
					if (!Directory.Exists(bup))
					{
						Directory.CreateDirectory(bup);
					}
					// The original target file is moved into the backup folder before the new copy
					// is written, so File.Copy never overwrites; if the copy then fails, the
					// target is left without the file and only the backup holds it.
					File.Move(tgtFile,bupFile);
					File.Copy(srcFilefull,tgtFile);
					// count the copied files
					filesCopied++;
				}
			}
			return filesCopied;
		}

		/// <summary>Main program.</summary>
		static void Main(string[] args)
		{
			Console.WriteLine("SIGUARD PDP Service Pack Setup");
			Console.WriteLine("------------------------------");
			Console.WriteLine("");
			
			// start values
			String backupDirBin = "";
			String backupDirDoc = "";
			String targetDirBin = "";
			String targetDirDoc = "";
			
			String srcDir = Directory.GetCurrentDirectory(); // Source directory
			String srcDirBin = Path.Combine(srcDir,"Bin");
			String srcDirDoc = Path.Combine(srcDir,"Documentation");
			
			Paths tgtPaths = readPathsFromRegistry();
			
			int nrOfFilesCopiedBin = 0;
			int nrOfFilesCopiedDoc = 0;
			
			targetDirBin = Path.Combine(tgtPaths.install, "bin");
			String binVersion = getVersion(Path.Combine(targetDirBin,"SIGUARDUI.exe"));
			backupDirBin = Path.Combine(tgtPaths.install, "bin."+binVersion);
			
			targetDirDoc = Path.Combine(tgtPaths.install, "Documentation");
			// Documentation backups use the binary version too, so both backup folders of one run
			// share the same suffix.
			backupDirDoc = Path.Combine(tgtPaths.install, "Documentation."+binVersion);
			
			Console.WriteLine("This setup will install all necessary files to the SIGUARD PDP destination folder");
			Console.WriteLine("");
			Console.WriteLine("");
			Console.WriteLine("Source directory binaries: " + srcDirBin);
			Console.WriteLine("Target directory binaries: " + targetDirBin);
			Console.WriteLine("Backup directory binaries: " + backupDirBin);
			Console.WriteLine("");
			Console.WriteLine("Source directory documentation: " + srcDirDoc);
			Console.WriteLine("Target directory documentation: " + targetDirDoc);
			Console.WriteLine("Backup directory documentation: " + backupDirDoc);
			Console.WriteLine("");

			Console.Write("Please press Enter to start ");
			Console.ReadLine();
			Console.WriteLine("");
			try
			{
				// An earlier backup with the same version name is removed first, so rerunning the
				// setup on the same version replaces that backup with the files being overwritten
				// now.
				deleteDirectory(backupDirBin);
				deleteDirectory(backupDirDoc);
				Console.WriteLine("Creating binary backup directory " + backupDirBin);
				Directory.CreateDirectory(backupDirBin);
				Console.WriteLine("");
				Console.WriteLine("Creating documentation backup directory " + backupDirDoc);
				Directory.CreateDirectory(backupDirDoc);
				Console.WriteLine("");
				Console.WriteLine("Starting to install...");
				nrOfFilesCopiedBin = copyTreeWithBackup(srcDirBin, backupDirBin, targetDirBin);
				nrOfFilesCopiedDoc = copyTreeWithBackup(srcDirDoc, backupDirDoc, targetDirDoc);
				Console.WriteLine("");
				// A count of zero in both trees is reported as a failure, since it means no
				// installed file matched the service pack contents.
				if ((nrOfFilesCopiedBin + nrOfFilesCopiedDoc) == 0) 
				{
					Console.WriteLine("Error: No files were copied. Service Pack Setup failed. Contact your SIGUARD PDP expert");
				} 
				else 
				{
					Console.WriteLine("Installation finished. " 
						+ nrOfFilesCopiedBin.ToString(CultureInfo.InvariantCulture) 
						+ " binary and "+nrOfFilesCopiedDoc.ToString(CultureInfo.InvariantCulture) 
						+ " documentation files copied.");
					Console.WriteLine("Please restart the application.");
				}
				Console.Write("Please press Enter to close this window.");
				Console.ReadLine();
			}
			catch (IOException ex)
			{
				Console.WriteLine("Error: IOException");
				Console.WriteLine("ExceptionInfo: " + ex.ToString());
				Console.Write("ServicePackSetup NOT successful. Press Enter to close window");
				Console.Read();
			}
			catch (UnauthorizedAccessException ex)
			{
				Console.WriteLine("Error: UnauthorizedAccessException");
				Console.WriteLine("ExceptionInfo: " + ex.ToString());
				Console.Write("ServicePackSetup NOT successful. Press Enter to close window");
				Console.Read();
			}
			catch (ArgumentException ex)
			{
				Console.WriteLine("Error: ArgumentException");
				Console.WriteLine("ExceptionInfo: " + ex.ToString());
				Console.Write("ServicePackSetup NOT successful. Press Enter to close window");
				Console.Read();
			}
			catch (NotSupportedException ex)
			{
				Console.WriteLine("Error: NotSupportedException");
				Console.WriteLine("ExceptionInfo: " + ex.ToString());
				Console.Write("ServicePackSetup NOT successful. Press Enter to close window");
				Console.Read();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error: general exception");
				Console.WriteLine("ExceptionInfo: " + ex.ToString());
				Console.Write("ServicePackSetup NOT successful. Press Enter to close window");
				Console.Read();
				// Unexpected exceptions are rethrown after the message so the process still ends
				// with an error.
				throw;
			}
		}
	}
}

/*
 * Downloads an update archive over HTTP, unpacks it, copies its files next to the running
 * executable and restarts pos.exe, all from the load event of a small progress window.
 * Program.Main shows Form1. Form1_Load reads the archive name and download URL from system.ini
 * through tools.ReadValue, clears leftovers, and calls DownloadFile to save the archive in the
 * temp folder. It then ends every process named pos, and app_UpdateFinish unzips into an
 * autoupload folder through tools.UnZip, copies the files up and launches pos.exe. The tools class
 * also holds INI, MD5, machine-key, image, SQL, HTTP and hex helpers, and PublicValue holds
 * process-wide static strings.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
namespace autoUpdate
{
    /// <summary>
    /// Form1 的摘要说明。
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Its Maximum is set to the response length in DownloadFile, and its Value is advanced per
        /// chunk read.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components is never assigned in the shown code, so normally only base.Dispose runs; the
        /// null check keeps this from throwing.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form 设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(24, 27);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(476, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(124, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "正在升级，请不要关闭系统";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 107);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// InitializeComponent wires Form1_Load, so the whole update starts as soon as the form is
        /// first shown.
        /// </summary>
        public Form1()
        {
            //
            // Windows Form 设计器支持所必需的
            //
            InitializeComponent();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // A fresh tools instance is enough here because ReadValue keeps no state between
            // calls.
            tools t = new tools();
            // The path is resolved against the current directory, not StartupPath. A missing
            // section or key comes back as an empty string, which makes the later paths point at
            // the folder itself.
            string filename = t.ReadValue("upload", "filename", "system.ini");
            String downUrl = t.ReadValue("upload", "down_url", "system.ini");

            // Removes a stale archive copy from the application folder. Failures are swallowed so
            // a locked file cannot stop the update.
            if (File.Exists(Application.StartupPath + "\\" + filename))
            {
                try
                {
                    System.IO.File.Delete(Application.StartupPath + "\\" + filename);
                }
                catch (Exception err)
                {
                }
            }
            // Removes any autoupload folder left by an earlier run, recursively. Errors are
            // ignored so that app_UpdateFinish can recreate or reuse it.
            if (Directory.Exists(Application.StartupPath + "\\" + "autoupload"))
            {
                try
                {
                    System.IO.Directory.Delete(Application.StartupPath + "\\" + "autoupload", true);
                }
                catch 
                {
                }
            }

            // On failure DownloadFile has already shown the error and called Application.Exit.
            // Returning here keeps the running pos processes alive when no archive was fetched.
            if (!DownloadFile(filename, downUrl)) return;

            //关闭pos进程
            Process[] p = Process.GetProcessesByName("pos");
            // GetProcessesByName matches the name without ".exe". Each match is ended so the copy
            // step can overwrite the files it runs from.
            foreach (Process pr in p)
            {
                pr.Kill();
            }
            // Passes only the file name. app_UpdateFinish rebuilds the same temp path that
            // DownloadFile wrote to.
            app_UpdateFinish(filename);
            
        }



        /// <summary>
        /// /当升级文件下载后，开始执行文件的复制等
        /// </summary>
        /// <param name="path">升级文件路径</param>
        private void app_UpdateFinish(string path)
        {
            // Installs the downloaded archive. If the archive is not in the temp folder, nothing
            // happens and the form stays open with no message.
            tools t = new tools();
            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(System.IO.Path.GetTempPath() + "");
            // The DirectoryInfo converts to the temp path it was built from, which ends in a
            // separator, so appending the name gives the same file path DownloadFile created.
            string zipPath = dirInfo + path;
            if (System.IO.File.Exists(zipPath))
            {
                // Extraction target. It lives under the application folder and is deleted again
                // after the copy.
                string newDir = Application.StartupPath + "\\" + "autoupload";
                if (!System.IO.Directory.Exists(newDir))
                {
                    System.IO.Directory.CreateDirectory(newDir);
                }
                try
                {
                    // UnZip extracts into newDir, skips entries that resolve outside it, and
                    // deletes zipPath when done.
                    t.UnZip(zipPath, newDir);
                    System.IO.DirectoryInfo myDir = new System.IO.DirectoryInfo(newDir);
                    // GetFiles lists only the top level of newDir. Files extracted into subfolders
                    // are not copied and vanish when newDir is deleted below.
                    System.IO.FileInfo[] myFiles = myDir.GetFiles();
                    for (int i = 0; i < myFiles.Length; i++)
                    {
                        System.IO.FileInfo myFile = myFiles[i];
                        // Overwrite is true, so existing files with the same name in the
                        // application folder are replaced.
                        System.IO.File.Copy(myFile.FullName, Application.StartupPath + "\\" + myFile.Name, true);
                    }
                    // UnZip has already removed the archive. File.Delete does not throw when the
                    // file is missing, so this second delete is harmless.
                    System.IO.File.Delete(zipPath);
                    System.IO.Directory.Delete(newDir, true);

                    #region 重启
                    string myPath = Application.StartupPath;
                    // Starts pos.exe from the application folder once all files are in place. This
                    // only happens when unzip and copy raised no exception.
                    Process p = new Process();
                    p.StartInfo.FileName = "pos.exe";
                    p.StartInfo.WorkingDirectory = myPath;
                    p.StartInfo.CreateNoWindow = true;
                    p.Start();
                    // Exit is called after Start, so the new pos process and this updater do not
                    // both keep running.
                    Application.Exit();
                    #endregion

                }
                catch (Exception err)
                {
                    // Any failure in unzip, copy, delete or restart ends up here. pos is not
                    // restarted, and any files already copied stay in place.
                    MessageBox.Show(err.Message);
                    Application.Exit();
                }               
            }

         
        }
        /// <summary>
        /// 根据Url垮页面下载文件
        /// </summary>
        /// <param name="FileName">下载后的文件名</param>
        /// <param name="strUrl">下载时的URL</param>
        bool DownloadFile(string FileName, string strUrl)
        {
            // Streams the response body to the temp folder under FileName and moves the progress
            // bar as chunks arrive. Returns true on success. On any exception it closes what was
            // opened, shows the message, asks the application to exit and returns false.
            HttpWebRequest myReq;
            HttpWebResponse myResp = null;
            System.IO.Stream ns = null;
            System.IO.FileStream fs = null;
            System.Globalization.DateTimeFormatInfo myDateFormatInfo = null;
            System.Globalization.CultureInfo newCulture = null;
            try
            {
                #region 用来获得服务器的时间

                // newCulture and myDateFormatInfo are built but not used for the download itself.
                newCulture = new System.Globalization.CultureInfo("zh-CN");

                myDateFormatInfo = new System.Globalization.DateTimeFormatInfo();
                #endregion
                DirectoryInfo dirInfo = new DirectoryInfo(System.IO.Path.GetTempPath() + "");
                // Same path construction as in app_UpdateFinish; the two must stay in step or the
                // archive will not be found.
                string filePath = dirInfo + FileName;
                myReq = (HttpWebRequest)HttpWebRequest.Create(strUrl);

                // For HTTP error statuses GetResponse throws a WebException, so those failures go
                // to the catch block rather than the null check.
                myResp = (HttpWebResponse)myReq.GetResponse();
                if(myResp==null)return false;

                DateTime lastModifed = myResp.LastModified;

                // ContentLength is -1 when the server sends no length. Math.Max turns that into a
                // Maximum of 0, so the bar stays empty. Lengths above int.MaxValue make
                // Convert.ToInt32 throw.
                long totalBytes = myResp.ContentLength;
                progressBar1.Maximum = Convert.ToInt32(Math.Max(totalBytes, 0));
                ns = myResp.GetResponseStream();
                // FileMode.Create truncates any existing file of that name in the temp folder.
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
                int totalDownloadedByte = 0;
                byte[] buffer = new byte[1024];
                // Reads in 1 KB chunks until Read returns 0 at the end of the stream.
                int bytesRead = ns.Read(buffer, 0, buffer.Length);
                while (bytesRead > 0)
                {
                    totalDownloadedByte = bytesRead + totalDownloadedByte;
                    // Pumps window messages between chunks so the progress bar repaints while this
                    // runs on the UI thread.
                    Application.DoEvents();
                    fs.Write(buffer, 0, bytesRead);
                    // The value is clamped to Maximum. With 2500 bytes announced and chunks of
                    // 1024, 1024 and 452 bytes, the value goes 1024, 2048, 2500; with Maximum 0 it
                    // stays 0.
                    progressBar1.Value = Math.Min(totalDownloadedByte, progressBar1.Maximum);
                    bytesRead = ns.Read(buffer, 0, buffer.Length);
                }
                fs.Close();
                ns.Close();
                // Copies the server's Last-Modified time onto the saved file. The file stream must
                // be closed first.
                File.SetLastWriteTime(filePath, lastModifed);
                return true;
            }
            catch (System.Exception err)
            {
                // Closes only what was opened before the failure, since each of these may still be
                // null.
                if(fs!=null)fs.Close();
                if(ns!=null)ns.Close();
                if(myResp!=null)myResp.Close();
                MessageBox.Show(err.Message);
                // Application.Exit only asks the message loop to end, so the false return still
                // reaches Form1_Load, which then stops.
                Application.Exit();
                return false;
            }
        }

    }

    //配置类
    namespace Properties {
        
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
        internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
            
            /// <summary>
            /// One settings instance wrapped by Synchronized, so Default always hands out this same
            /// object.
            /// </summary>
            private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
            
            public static Settings Default {
                get {
                    return defaultInstance;
                }
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class Resources {
            
            /// <summary>
            /// Created lazily on first access to ResourceManager. resourceCulture stays null until
            /// Culture is set.
            /// </summary>
            private static global::System.Resources.ResourceManager resourceMan;
            
            private static global::System.Globalization.CultureInfo resourceCulture;
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resources() {
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager {
                get {
                    // The instance is cached after first creation. Two threads arriving together
                    // could each build one, and the last assignment wins.
                    if (object.ReferenceEquals(resourceMan, null)) {
                        // The base name must match the embedded resource name in this assembly, or
                        // lookups fail at run time.
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("autoUpdate.Properties.Resources", typeof(Resources).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture {
                get {
                    return resourceCulture;
                }
                set {
                    resourceCulture = value;
                }
            }
        }
    }

    /// <summary>
    /// Entry point for the updater window.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles and the text-rendering default must be set before the first form is
            // created, so both calls come before Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until Application.Exit is called or the form closes. The update work
            // happens inside Form1's Load event.
            Application.Run(new Form1());
        }
    }
    //Public Variable
    public class PublicValue
    {
        /// <summary>
        /// Every field here is a static string shared across the process. Each one starts as null
        /// until some code assigns it.
        /// </summary>
        public static string daQjCsb = null;//顾客信息
        public static string ywPosParm = null;//参数信息
        public static string g_spkh = null;//商品库
        public static string pos_tmp_data = null;//销售单
        public static string pos_jz_data = null;//交班单
        public static string lspos_print_set = null;//小票打印参数
        public static string sale_comm = null;//一些判断信息
        public static string ls_cx_ref = null;
        public static string ls_cx_ret = null;
        public static string khs = null;
        public static string g_lsje = null;//总单
        public static string g_zfje = null;//支付单
        public static string g_cxfa = null;//活动
        public static string g_gd = null;//赠券
        public static string g_hy = null;//会员
        public static string g_jgq = null;
        public static string g_fee = null;
        public static string gg_pzh = null;//2011-03-24 凭证号改成全局变量 只在删除时赋值  为删除会员用券指定的凭证号
        public static string jds_discountAmount = null; //打折金额
        public static string quan_Amount = null;//减免金额
        public static string quan_ret_Amount = null;//退货减免金额
        public static string g_zfcs = null;//支付次数
        public static string g_sjc = null;//时间戳
        public static string gg_hyh = null;//优惠券领领券会员号

    }
    //方法类
    class tools
    {
        /// <summary>
        /// Win32 INI writer. It creates the file or section if either is missing.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Win32 INI reader. It fills retVal up to size characters and returns the default when the
        /// key is absent.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Extracts every file entry of the zip at filename into dirs, keeping the entries'
        /// relative folders, then deletes the zip. Opening or reading errors propagate to the
        /// caller.
        /// </summary>
        public void UnZip(String filename, String dirs)
        {
            ICSharpCode.SharpZipLib.Zip.ZipInputStream myZis = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(filename));
            ICSharpCode.SharpZipLib.Zip.ZipEntry ze;
            // The using disposes the zip stream, and with it the file handle, before the
            // File.Delete at the end.
            using (myZis)
            while ((ze = myZis.GetNextEntry()) != null)
            {
                string directoryName = dirs;
                // Entries whose names end in a separator are folder entries; GetFileName returns
                // empty for them, so they are skipped below.
                string fileName = Path.GetFileName(ze.Name);
                Directory.CreateDirectory(directoryName);
                if (fileName != String.Empty)
                {
                    // A trailing separator is added so that a sibling such as "autoupload2" cannot
                    // pass the prefix test for "autoupload".
                    string baseDir = Path.GetFullPath(dirs).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                    string targetPath = Path.GetFullPath(Path.Combine(dirs, ze.Name));
                    // An entry like "..\x.dll" resolves to the parent of dirs, fails this test and
                    // is skipped. The comparison ignores case, as Windows paths do.
                    if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // Creates any nested folders an entry needs, such as "lib\a.dll", before the
                    // file is created.
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    FileStream streamWriter = File.Create(targetPath);
                    int size = 2048;
                    byte[] data = new byte[2048];
                    using (streamWriter)
                    while (true)
                    {
                        // Copies the current entry in 2 KB chunks. Read returns 0 at the end of
                        // that entry, not at the end of the archive.
                        size = myZis.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            streamWriter.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // Deletes the archive only after all entries were written. An exception above leaves
            // it on disk.
            File.Delete(filename);
        }
        /// <summary>
        /// 写ini
        /// </summary>
        /// <param name="section">栏</param>
        /// <param name="key">值名</param>
        /// <param name="value">值</param>
        /// <param name="filename">文件名</param>
        public void WriteValue(string section, string key, string value, string filename)
        {
            // Uses the current directory, so the file read or written depends on where the process
            // was started.
            String path = Directory.GetCurrentDirectory();
            WritePrivateProfileString(section, key, value, path + '/' + filename);
        }
        /// <summary>
        /// 读ini
        /// </summary>
        /// <param name="section">栏</param>
        /// <param name="key">值名</param>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        public string ReadValue(string section, string key, string filename)
        {
            String path = Directory.GetCurrentDirectory();
            // Values longer than 254 characters are cut off, since the buffer holds 255 including
            // the terminator.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, path + '/' + filename);
            return temp.ToString();
        }
        /// <summary>
        /// md5 加密
        /// </summary>
        /// <param name="txt">加密的字串</param>
        /// <returns>string</returns>
        public string GenerateMD5(string txt)
        {
            // Returns a 32-character lowercase hex MD5. The string is encoded with the system's
            // ANSI code page, so for non-ASCII text the result differs from
            // ComputeStringMD5String, which uses UTF-8.
            using (MD5 mi = MD5.Create())
            {
                byte[] buffer = Encoding.Default.GetBytes(txt);
                //开始加密
                byte[] newBuffer = mi.ComputeHash(buffer);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < newBuffer.Length; i++)
                {
                    // "x2" gives two lowercase hex digits per byte; for example "abc" gives
                    // 900150983cd24fb0d6963f7d28e17f72.
                    sb.Append(newBuffer[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }

        //中文字符统计
        public static int GetHanNumFromString(string str)
        {
            int count = 0;
            // Each character is tested alone against a one-character range. "a中b文" counts 2, and
            // an empty string counts 0.
            Regex regex = new Regex(@"^[\u4E00-\u9FA5]{0,}$");
            for (int i = 0; i < str.Length; i++)
            {
                if (regex.IsMatch(str[i].ToString()))
                {
                    count++;
                }
            }
            return count;
        }
        /// 获取硬件信息 IIS档版
        /// <summary>
        /// 获取硬件信息 IIS档版
        /// </summary>
        /// <returns></returns>
        public string GetHostComputeMachineKey()
        {
            // DiskMode is "N", so the "1" branch below is never taken and the model of every disk
            // is appended.
            string DiskMode = "N";//设置为单盘

            // Builds one string from all processor IDs, disk models, baseboard serials and the
            // machine name, in that order, then returns its UTF-8 MD5 as 32 hex characters.
            StringBuilder str = new StringBuilder();   //定义存储信息的字符窜变量
            string cpuInfo = "", pmodel = "", hostModel = "", IISHost = "";
            //获取CPU序列号代码            
            ManagementClass mClass = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mClass.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // A missing ProcessorId value makes ToString throw. The same holds for null disk
                // models and baseboard serials below.
                cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                str.Append(cpuInfo.ToString());
            }

            //获取硬盘型号代码  
            ManagementClass diskClass = new ManagementClass("Win32_DiskDrive");
            ManagementObjectCollection diskCollection = diskClass.GetInstances();
            int i = 0;
            foreach (ManagementObject mo in diskCollection)
            {
                // With DiskMode "1", only the first disk enumerated would be used.
                if ("1".Equals(DiskMode))
                {
                    if (i == 0)
                    {
                        pmodel = (string)mo.Properties["Model"].Value;
                        str.Append(pmodel.ToString());
                        Debug.WriteLine("硬盘序列号：" + pmodel.ToString());
                    }
                    i++;
                }
                else
                {
                    pmodel = (string)mo.Properties["Model"].Value;
                    str.Append(pmodel.ToString());
                    Debug.WriteLine("硬盘序列号：" + pmodel.ToString());
                }
            }

            //获取主板型号代码
            ManagementObjectSearcher serchers3 = new ManagementObjectSearcher("select * from Win32_baseboard");
            foreach (ManagementObject mo in serchers3.Get())
            {
                // Enumeration order from WMI decides the concatenation order, and so the final
                // key.
                hostModel = mo["SerialNumber"].ToString();
                str.Append(hostModel.ToString());
            }
            //获取IIS的型号代码
            IISHost = System.Environment.MachineName;
            str.Append(IISHost.ToString());
            Debug.WriteLine("IISHost：" + IISHost.ToString());

            string encryptKey = ComputeStringMD5String(str.ToString());
            Debug.WriteLine("加密后KEY：" + encryptKey.ToString());
            return encryptKey;
        }
        /// <summary>
        /// 求字符窜的MD5
        /// </summary>
        /// <param name="source">字符串</param>
        /// <returns>MD5</returns>
        public static string ComputeStringMD5String(string source)
        {
            // Composes ComputeStringMD5 and BytesToStr, so the result is the lowercase hex of the
            // MD5 of the UTF-8 bytes.
            return BytesToStr(ComputeStringMD5(source));
        }

        /// <summary>
        /// 求字符串的MD5
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static byte[] ComputeStringMD5(string source)
        {
            //[1]:获取要加密的字符串的Byte
            byte[] _source = System.Text.Encoding.UTF8.GetBytes(source);
            return ComputeBufferMD5(_source);
        }
        /// <summary>
        /// 求二进制数据的MD5
        /// </summary>
        /// <param name="buffer">字节数据</param>
        /// <returns>MD5</returns>
        public static byte[] ComputeBufferMD5(byte[] buffer)
        {
            // Creates a new MD5 object on each call. The hash is always 16 bytes.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] md5buffer = md5.ComputeHash(buffer);
            return md5buffer;
        }
        /// <summary>
        /// 求二进制数据的MD5
        /// </summary>
        /// <param name="buffer">字节数据</param>
        /// <returns>MD5</returns>		
        public static string ComputeBufferMD5String(byte[] buffer)
        {
            return BytesToStr(ComputeBufferMD5(buffer));
        }
        /// <summary>
        /// 将字节数组元素转换成字符
        /// </summary>
        /// <param name="bytes">字节数组</param>
        public static string BytesToStr(byte[] bytes)
        {
            System.Text.StringBuilder returnStr = new System.Text.StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Two lowercase hex digits per byte, so 16 bytes become 32 characters and an empty
                // array gives "".
                returnStr.AppendFormat("{0:x2}", bytes[i]);
            }
            return returnStr.ToString();
        }
        //图片转base64
        public string pic2base64(string dir, string file_name)
        {
 
            // Loads the image at dir joined with file_name. A missing file or unreadable image
            // throws to the caller.
            using (Bitmap bmp = new Bitmap(@System.IO.Path.Combine(dir, file_name)))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Re-encodes as JPEG whatever the source format, so the Base64 text is of JPEG
                    // data.
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    byte[] arr = new byte[ms.Length];
                    ms.Position = 0;
                    // Position is reset to 0 because Save leaves the stream at its end.
                    ms.Read(arr, 0, (int)ms.Length);
                    ms.Close();
                    String base64Str = Convert.ToBase64String(arr);
                    return base64Str;
                }

 
 
            }
        }
        //base64转图片
        public void base64tofile(string filename,string UserPhoto)
        {
            // Throws FormatException when UserPhoto is not valid Base64.
            byte[] bt = Convert.FromBase64String(UserPhoto);
            using (MemoryStream ms = new MemoryStream(bt))
            {
                // The bitmap is saved and disposed inside the using, while its source stream is
                // still open, as GDI+ needs for stream-based bitmaps.
                System.Drawing.Bitmap TheBmp = new System.Drawing.Bitmap(ms);
                TheBmp.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg);
                TheBmp.Dispose();
            }
        }
        /// <summary>
        /// Runs sql on SQL Server with SQL login credentials and returns the first result table. On
        /// any failure it shows a message and returns an empty DataTable with no columns, so
        /// callers cannot tell failure from a query with no result set by the return value alone.
        /// </summary>
        public DataTable getmstj(string Server_ip, string Server_db, string Server_uid, string Server_pwd, string sql)
        {
            //连接MSSQL_Server数据库
            SqlConnection dataConnection = null;
            DataTable MybasicDataTable = new DataTable();
            try
            {
                SqlConnectionStringBuilder m_str_sqlcon = new SqlConnectionStringBuilder();
                // Null arguments become empty strings so the builder does not throw on assignment.
                m_str_sqlcon.DataSource = Server_ip ?? "";
                m_str_sqlcon.InitialCatalog = Server_db ?? "";
                m_str_sqlcon.UserID = Server_uid ?? "";
                m_str_sqlcon.Password = Server_pwd ?? "";
                dataConnection = new SqlConnection(m_str_sqlcon.ConnectionString);

                dataConnection.Open();
                //初始化
                var mySqlDA = new SqlDataAdapter(sql, dataConnection);
                var dataSets = new DataSet();
                mySqlDA.Fill(dataSets);
                // Only the first result set is kept. A statement that returns no rows set makes
                // Tables[0] throw, which is also caught below.
                MybasicDataTable = dataSets.Tables[0];
            }
            catch (Exception E1)
            {
                MessageBox.Show("网络异常!");
            }
            finally
            {
                // Closes the connection on both paths. The adapter itself is not disposed here.
                if (dataConnection != null)
                {
                    dataConnection.Close();
                }
            }
            return MybasicDataTable;
        }



        /// <summary>
        /// post 
        /// </summary>
        /// <param name="str"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public string Post(string str, string url)
        {
            // Posts str as UTF-8 and returns the body as UTF-8 text. Unlike the other POST
            // helpers, it has no catch, so network and HTTP errors reach the caller.
            string result = "";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "json";


            byte[] data = Encoding.UTF8.GetBytes(str);
            // ContentLength is the byte count, not the character count, and must be set before
            // GetRequestStream.
            req.ContentLength = data.Length;

            using (Stream reqStream = req.GetRequestStream())
            {
                reqStream.Write(data, 0, data.Length);
                reqStream.Close();
            }

            HttpWebResponse res = (HttpWebResponse)req.GetResponse();

            Stream stream = res.GetResponseStream();

            using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
            {
                result = sr.ReadToEnd();
            }
            return result;

        }


    
        #region xml请求 2014年6月18日增加

        // 请求类别
        private const string sUserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        /// <summary>
        /// These constants are shared by the four POST helpers below. sResponseEncoding is used
        /// both to encode the request body and to decode the reply.
        /// </summary>
        private const string sContentType = "application/json";
        private const string sContentTypeWf = "application/xml";
        private const string sRequestEncoding = "ascii";
        private const string sResponseEncoding = "utf-8";

        /// <summary>
        /// xml请求接口方法
        /// </summary>
        /// <param name="data"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public string wfPostDataToUrl(string data, string url)
        {
            // The body is encoded as UTF-8 through sResponseEncoding and then sent as
            // application/xml.
            System.Text.Encoding dataEncoding = System.Text.Encoding.GetEncoding(sResponseEncoding);
            byte[] byteArray = dataEncoding.GetBytes(data);

            return PostDataToUrl_wf(byteArray, url);
        }

        /// <summary>
        /// Returns the response body, or "" after showing a message when sending or receiving
        /// fails. A successful empty reply also gives "".
        /// </summary>
        private static string PostDataToUrl_wf(byte[] data, string url)
        {
            WebRequest webRequest = WebRequest.Create(url);


            HttpWebRequest httpWebRequest = webRequest as HttpWebRequest;
            // WebRequest.Create returns a non-HTTP request for other schemes such as ftp or file.
            // The exception thrown here is outside the try, so it reaches the caller instead of
            // the message box.
            if (httpWebRequest == null)
            {
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));
            }

            httpWebRequest.UserAgent = sUserAgent;
            httpWebRequest.ContentType = sContentTypeWf;
            httpWebRequest.Method = "POST";

            httpWebRequest.ContentLength = data.Length;

            try
            {
                Stream newStream = httpWebRequest.GetRequestStream();
                newStream.Write(data, 0, data.Length);
                newStream.Close();


                Stream dataStream = null;
                try
                {
                    // Errors from GetResponse are rethrown into the outer catch, which turns them
                    // into the message and "".
                    dataStream = httpWebRequest.GetResponse().GetResponseStream();
                }
                catch (Exception ex)
                {
                    throw ex;
                }


                // Open the stream using a StreamReader for easy access.
                string responseFromServer = string.Empty;
                using (StreamReader myStreamReader = new StreamReader
                      (dataStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                {
                    responseFromServer = myStreamReader.ReadToEnd();
                }

                dataStream.Close();

                // The response object is not closed here; only its stream is.
                return responseFromServer;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("服务器请求失败");
                return "";
            }
        }


        #endregion


        #region appId请求 2012年7月28日增加

        /// <summary>
        /// 带appId请求接口方法
        /// </summary>
        /// <param name="data"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public string jgPostDataToUrl(string data, string url, string appid)
        {
            // Same flow as wfPostDataToUrl, but sent as application/json with an appId header.
            System.Text.Encoding dataEncoding = System.Text.Encoding.GetEncoding(sResponseEncoding);
            byte[] byteArray = dataEncoding.GetBytes(data);

            return PostDataToUrl_jg(byteArray, url, appid);
        }

        private static string PostDataToUrl_jg(byte[] data, string url, string appid)
        {
            WebRequest webRequest = WebRequest.Create(url);
            HttpWebRequest httpWebRequest = webRequest as HttpWebRequest;
            if (httpWebRequest == null)
            {
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));
            }

            httpWebRequest.UserAgent = sUserAgent;
            httpWebRequest.ContentType = sContentType;
            httpWebRequest.Method = "POST";

            WebHeaderCollection header = httpWebRequest.Headers;
            // Headers.Add with a single string splits on the colon, so an appid of "x1" sends the
            // header appId: x1.
            header.Add("appId:" + appid);

            httpWebRequest.ContentLength = data.Length;
            try
            {
                //发送数据
                Stream newStream = httpWebRequest.GetRequestStream();
                newStream.Write(data, 0, data.Length);
                newStream.Close();

                //Get response stream
                Stream dataStream = null;
                try
                {
                    dataStream = httpWebRequest.GetResponse().GetResponseStream();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Open the stream using a StreamReader for easy access.
                string responseFromServer = string.Empty;
                using (StreamReader myStreamReader = new StreamReader
                    (dataStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                {
                    responseFromServer = myStreamReader.ReadToEnd();
                }

                //Close the response stream
                dataStream.Close();
                return responseFromServer;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("服务器请求失败");
                return "";
            }
        }
        #endregion

        #region token请求 2014年6月12日增加

        /// <summary>
        /// 带token请求接口方法
        /// </summary>
        /// <param name="data"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public string jqPostDataToUrl(string data, string url, string token)
        {
            // Same flow as jgPostDataToUrl, but sends a token header instead of appId.
            System.Text.Encoding dataEncoding = System.Text.Encoding.GetEncoding(sResponseEncoding);
            byte[] byteArray = dataEncoding.GetBytes(data);

            return PostDataToUrl_jq(byteArray, url, token);
        }

        private static string PostDataToUrl_jq(byte[] data, string url, string token)
        {
            WebRequest webRequest = WebRequest.Create(url);
            HttpWebRequest httpWebRequest = webRequest as HttpWebRequest;
            if (httpWebRequest == null)
            {
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));
            }

            httpWebRequest.UserAgent = sUserAgent;
            httpWebRequest.ContentType = sContentType;
            httpWebRequest.Method = "POST";

            WebHeaderCollection header = httpWebRequest.Headers;
            // Added as "token:" + value and split on the colon by Headers.Add. A null token sends
            // an empty value.
            header.Add("token:" + token);


            httpWebRequest.ContentLength = data.Length;
            try
            {
                //发送数据
                Stream newStream = httpWebRequest.GetRequestStream();
                newStream.Write(data, 0, data.Length);
                newStream.Close();

                //Get response stream
                Stream dataStream = null;
                try
                {
                    dataStream = httpWebRequest.GetResponse().GetResponseStream();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Open the stream using a StreamReader for easy access.
                string responseFromServer = string.Empty;
                using (StreamReader myStreamReader = new StreamReader
                    (dataStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                {
                    responseFromServer = myStreamReader.ReadToEnd();
                }

                //Close the response stream
                dataStream.Close();
                return responseFromServer;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("服务器请求失败");
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Plain JSON POST with no extra header. The string overload encodes to UTF-8 and hands the
        /// bytes to the private byte[] overload below.
        /// </summary>
        public string PostDataToUrl(string data, string url)
        {
            System.Text.Encoding dataEncoding = System.Text.Encoding.GetEncoding(sResponseEncoding);
            byte[] byteArray = dataEncoding.GetBytes(data);

            return PostDataToUrl(byteArray, url);
        }

        /// <summary>
        /// Same request, read and error handling as PostDataToUrl_jq, only without a custom header.
        /// </summary>
        private static string PostDataToUrl(byte[] data, string url)
        {
            WebRequest webRequest = WebRequest.Create(url);
            HttpWebRequest httpWebRequest = webRequest as HttpWebRequest;
            if (httpWebRequest == null)
            {
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));
            }

            httpWebRequest.UserAgent = sUserAgent;
            httpWebRequest.ContentType = sContentType;
            httpWebRequest.Method = "POST";

            httpWebRequest.ContentLength = data.Length;
            try
            {
                //发送数据
                Stream newStream = httpWebRequest.GetRequestStream();
                newStream.Write(data, 0, data.Length);
                newStream.Close();

                //Get response stream
                Stream dataStream = null;
                try
                {
                    dataStream = httpWebRequest.GetResponse().GetResponseStream();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Open the stream using a StreamReader for easy access.
                string responseFromServer = string.Empty;
                using (StreamReader myStreamReader = new StreamReader
                        (dataStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                {
                    responseFromServer = myStreamReader.ReadToEnd();
                }

                //Close the response stream
                dataStream.Close();
                return responseFromServer;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("服务器请求失败");
                return "";
            }
        }

        /// <summary>
        /// GETs uk and decodes the body as GB2312 unless the body starts with a byte-order mark.
        /// Any exception shows a message and returns "".
        /// </summary>
        public string http_get(string uk)
        {

            try
            {
                HttpWebRequest httpWebRequest1;


                httpWebRequest1 = (HttpWebRequest)HttpWebRequest.Create(uk);


                httpWebRequest1.ContentType = "text/html";
                // The verb is sent as given ("Get"). A ContentType on a GET has no body to
                // describe.
                httpWebRequest1.Method = "Get";
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest1.GetResponse();
                // HTTP error statuses already throw in GetResponse, so this check only sees other
                // non-200 codes. After the message the body is still read and returned.
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                {
                    MessageBox.Show(" error code1:");
                }

                System.IO.Stream streamReceive = httpWebResponse.GetResponseStream();
                // The true argument lets a byte-order mark in the body override GB2312.
                System.IO.StreamReader streamReader = new System.IO.StreamReader(streamReceive, System.Text.Encoding.GetEncoding("GB2312"), true);

                string result = streamReader.ReadToEnd();

                streamReceive.Dispose();
                streamReader.Dispose();
                httpWebResponse.Close();
                streamReceive.Close();

                return result;

            }
            catch (Exception)
            {
                MessageBox.Show("服务器请求失败");
                return "";
            }

        }
        /// <summary>
        /// Same as http_get, but the body is always decoded as UTF-8.
        /// </summary>
        public string http_get_utf8(string uk)
        {

            try
            {
                HttpWebRequest httpWebRequest1;


                httpWebRequest1 = (HttpWebRequest)HttpWebRequest.Create(uk);


                httpWebRequest1.ContentType = "text/html";
                httpWebRequest1.Method = "Get";
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest1.GetResponse();
                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                {
                    MessageBox.Show(" error code1:");
                }

                System.IO.Stream streamReceive = httpWebResponse.GetResponseStream();
                System.IO.StreamReader streamReader = new System.IO.StreamReader(streamReceive, System.Text.Encoding.UTF8);

                string result = streamReader.ReadToEnd();

                streamReceive.Dispose();
                streamReader.Dispose();
                httpWebResponse.Close();
                streamReceive.Close();

                return result;

            }
            catch (Exception)
            {
                MessageBox.Show("服务器请求失败");
                return "";
            }

        }


        /// <summary>
        /// 字符转换为Unicode码
        /// </summary>
        /// <param name="character">要编码的字符串</param>
        /// <returns>编码后的字符串</returns>
        public string CharacterToCoding(string character)
        {
            // Turns each UTF-16 code unit into four hex digits in little-endian byte order. For
            // example "中" (U+4E2D) becomes "2d4e", and "A" becomes "4100".
            string result = "";
            for (int i = 0; i < character.Length; i++)
            {
                byte[] sarr = System.Text.Encoding.Unicode.GetBytes(character.Substring(i, 1));
                // Convert.ToString(byte, 16) gives no leading zero, so single digits are padded to
                // keep each byte two characters wide.
                string s1 = Convert.ToString(sarr[0], 16);
                if (s1.Length == 1) s1 = "0" + s1;
                string s2 = Convert.ToString(sarr[1], 16);
                if (s2.Length == 1) s2 = "0" + s2;

                result = result + s1 + s2;
            }
            return result;
        }

        /// <summary>
        /// Unicode码转换为字符
        /// </summary>
        /// <param name="coding">要解码的字符</param>
        /// <returns>解码后的字符</returns>
        public string CodingToCharacter(string coding)
        {
            string result = "";
            // Reverses CharacterToCoding. The input must be a multiple of 4 characters, and each
            // group of four is read as low byte then high byte.
            if (coding.Length % 4 != 0)
            {
                throw new Exception("编码格式不正确");
            }
            for (int i = 0; i < coding.Length; i += 4)
            {
                byte[] sarr = new byte[2];
                string s1 = coding.Substring(i, 2);
                sarr[0] = Convert.ToByte(s1, 16);

                string s2 = coding.Substring(i + 2, 2);
                sarr[1] = Convert.ToByte(s2, 16);

                // "2d4e" gives bytes 0x2D, 0x4E, which decode as little-endian UTF-16 to "中".
                // Non-hex digits make Convert.ToByte throw a FormatException.
                string s3 = System.Text.Encoding.Unicode.GetString(sarr);
                result += s3;
            }
            return result;
        }
        //汉字查找
        public int showhz(int qwm, String filename)
        {
            // Splits qwm into a high and a low byte, seeks to a 32-byte record in filename and
            // reads it into sz. The method returns 0 whatever was read.
            int ret = 0;
            byte[] zm = new byte[2];
            byte[] sz = new byte[32];
            // For qwm 0xB0A1 this gives zm[0] 0xB0 and zm[1] 0xA1.
            zm[0] = (byte)(qwm / 256);
            zm[1] = (byte)(qwm % 256);
            FileStream hzk = new FileStream(filename, FileMode.Open, FileAccess.Read);

            // With those bytes the offset is 0x20 * ((0xB0 - 0xA1) * 94 + 0) = 32 * 1410 = 45120.
            // Bytes below 0xA1 give a negative offset, which makes Seek throw.
            long offset = 0x20 * ((zm[0] - 0xa1) * 94 + (zm[1] - 0xa1));
            hzk.Seek(offset, SeekOrigin.Begin);
            // ReadByte returns -1 at the end of the file, and Convert.ToByte then throws an
            // OverflowException.
            for (ret = 0; ret < 32; ret++)
            {
                sz[ret] = Convert.ToByte(hzk.ReadByte());
            }
            hzk.Close();
            return 0;
        }


        /// <summary>
        /// Returns 1 and does not read any of its arguments.
        /// </summary>
        public int printTest_ls_2_s(int size, String ser, String ma6, String pzh, String token, String ver1)
        {
            return 1;
        }
    }




}

/*
 * Helpers that forms create on demand with new tools(). They read and write an ini file through
 * the Win32 profile API, hash to lowercase hex MD5, build a machine fingerprint from hardware and
 * host name, and convert images and base64. They also run a one-shot SQL Server query and wrap
 * HTTP POST and GET. Most network helpers catch failures during the exchange, show a message box
 * and return "", so callers must treat "" as failure; Post has no catch and lets exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data; 
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace pos
{
    /// <summary>
    /// Holds no instance fields, so each caller's new tools() behaves identically.
    /// </summary>
    class tools
    {

        /// <summary>
        /// Win32 profile API. WriteValue passes its arguments straight through, ignores the result,
        /// and the file is created if it doesn't exist.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);  //ini配置文件写入函数


        /// <summary>
        /// WriteValue and ReadValue both resolve the file under the current working directory, not the
        /// executable's folder, so a changed working directory points them at another file.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);//ini配置文件获取	函数


        //ini文件-保存
        public void WriteValue(string section, string key, string value, string filename)

        {


            //读取当前目录路径  添加到指定路径

            string dir = Directory.GetCurrentDirectory();

            //调用WritePrivateProfileString函数
            WritePrivateProfileString(section, key, value, dir + '/' + filename);
           





        }


        ///ini文件-读取
        public string ReadValue
            (string section,
             string key,
             string filename)
        {
            //读取当前目录路径  添加到指定路径

            string dir = Directory.GetCurrentDirectory();

            //调用GetPrivateProfileString函数
            StringBuilder p1 = new StringBuilder(255);
            // A missing file, section or key yields the default "". The 255-character buffer caps
            // the value at 254 characters, so longer entries come back truncated.
            GetPrivateProfileString(section, key, "", p1, 255, dir + '/' + filename);
            return p1.ToString();





        }




        /// <summary>
        /// Hashes the bytes of Encoding.Default, while ComputeStringMD5String hashes UTF-8. The two
        /// agree for ASCII text but can differ for Chinese or other non-ASCII input.
        /// </summary>
        public string GenerateMD5(string txt)
        {
            using (MD5 mi = MD5.Create())
            {
                byte[] buffer = Encoding.Default.GetBytes(txt);
                //开始计算哈希
                byte[] newBuffer = mi.ComputeHash(buffer);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < newBuffer.Length; i++)
                {
                    // Each of the 16 hash bytes becomes two lowercase hex digits, giving 32
                    // characters; byte 10 prints as 0a.
                    sb.Append(newBuffer[i].ToString("x2"));
                }
                return sb.ToString();

            }

        }


        /// <summary>
        /// Counts characters from U+4E00 to U+9FA5. The regex is tested against one character at a
        /// time, so its {0,} never sees more than one char. Example: "ab中文1" gives 2.
        /// </summary>
        public static int GetHanNumFromString(string str)
        {
            int count = 0;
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









        /// <summary>
        /// Builds a machine fingerprint from each processor's ProcessorId, each disk's Model, each
        /// baseboard SerialNumber and the machine name, concatenated with no separators. It returns
        /// the UTF-8 MD5 of that text as 32 lowercase hex digits. The result changes if any part or
        /// WMI's enumeration order changes, and WMI errors propagate to the caller.
        /// </summary>
        public string GetHostComputeMachineKey()
        {
            // Only "1" limits the disk loop to the first disk; with "N", every disk's Model is
            // appended.
            string bEnhance = "N";  //"1"（只读取第一个硬盘），其它为全部硬盘

            StringBuilder sbResult = new StringBuilder();


            string cpuInfo = "";				//cpu序列号
            string hardDiskInfo = ""; //硬盘型号
            //获取cpu序列号  
            ManagementClass mcCpu = new ManagementClass("Win32_Processor");
            ManagementObjectCollection cpuInfos = mcCpu.GetInstances();
            foreach (ManagementObject i in cpuInfos)
            {
                cpuInfo = (i.Properties["ProcessorId"].Value.ToString());
                sbResult.Append(cpuInfo.ToString());
            }



            ManagementClass hardDisks = new ManagementClass("Win32_DiskDrive");
            ManagementObjectCollection hardDisksInfo = hardDisks.GetInstances();
            int iIndex = 0;
            foreach (ManagementObject i in hardDisksInfo)
            {

                if ("1".Equals(bEnhance))
                {
                    if (iIndex == 0)
                    {
                        hardDiskInfo = (string)i.Properties["Model"].Value;
                        sbResult.Append(hardDiskInfo.ToString());
                        Debug.WriteLine("硬盘序列号：" + hardDiskInfo.ToString());

                    }
                    iIndex++;
                }
                else
                {
                    hardDiskInfo = (string)i.Properties["Model"].Value;
                    sbResult.Append(hardDiskInfo.ToString());

                    Debug.WriteLine("硬盘序列号：" + hardDiskInfo.ToString());
                }




            }

            ManagementObjectSearcher mbInfos = new ManagementObjectSearcher("select * from Win32_baseboard");
          
            foreach (ManagementObject mb in mbInfos.Get())
            {
                string serviceTag = mb["SerialNumber"].ToString();
                sbResult.Append(serviceTag.ToString());


            }

            // The machine name comes last, so renaming the computer changes the key.
            string iishost = System.Environment.MachineName;
            sbResult.Append(iishost.ToString());
            Debug.WriteLine("IISHost：" + iishost.ToString());

            string mdkey = ComputeStringMD5String(sbResult.ToString());
            // Debug.WriteLine calls compile away in release builds, so these traces appear only in
            // debug builds.
            Debug.WriteLine("加密后KEY：" + mdkey.ToString());
            return mdkey;

        }

        /// <summary>
        /// Chain: UTF-8 bytes, then MD5, then lowercase hex via BytesToStr.
        /// </summary>
        public static string ComputeStringMD5String(string source)
        {
            return BytesToStr(ComputeStringMD5(source));
        }
        public static byte[] ComputeStringMD5(string source)
        {
            byte[] bSource = System.Text.Encoding.UTF8.GetBytes(source);
            return ComputeBufferMD5(bSource);
        }
        public static byte[] ComputeBufferMD5(byte[] buffer)
        {

            var md5 = System.Security.Cryptography.MD5.Create();
            byte[] bResult = md5.ComputeHash(buffer);
            return bResult;
        }

        /// <summary>
        /// Same as ComputeStringMD5String, but for bytes the caller already has.
        /// </summary>
        public static string ComputeBufferMD5String(byte[] buffer)
        {
            return tools.BytesToStr(ComputeBufferMD5(buffer));

        }
        /// <summary>
        /// 输出Hash代码
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToStr(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Two lowercase hex digits per byte: {0x0a, 0xff} becomes "0aff".
                sb.AppendFormat("{0:x2}", bytes[i]);
            }
            return sb.ToString();
        }





        /// <summary>
        /// Loads any image Bitmap can open, re-encodes it as JPEG in memory and returns the JPEG
        /// bytes as base64. A PNG input therefore comes back as JPEG data without transparency. A
        /// missing or unreadable file throws to the caller.
        /// </summary>
        public string pic2base64(string dir, string file_name)
        {

            string picfileName = "";

            picfileName = Path.Combine(dir, file_name);
            Bitmap bmp = new Bitmap(picfileName);


            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);//指定文件格式
                bmp.Dispose();
                byte[] arr = new byte[ms.Length];
                // Save leaves the stream at its end; rewinding to 0 lets Read copy all ms.Length
                // bytes.
                ms.Position = 0;
                ms.Read(arr, 0, (int)ms.Length);
                ms.Close();
                String txt = Convert.ToBase64String(arr);
                return txt;
            }


        }



        /// <summary>
        /// Decodes base64 to image bytes and writes them as JPEG to filename, whatever its
        /// extension says. Invalid base64, or bytes that aren't an image, throw to the caller.
        /// </summary>
        public void base64tofile(string filename,string UserPhoto)
        {
            byte[] bitmapData = Convert.FromBase64String(UserPhoto);
            using (MemoryStream streamBitmap = new MemoryStream(bitmapData))
            {

                // The bitmap is created and saved while streamBitmap is still open, which GDI+
                // needs for stream-backed images.
                Bitmap bitmap = new Bitmap(streamBitmap);

                bitmap.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg);
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Uses SQL authentication and returns only the first result table. Any failure shows a
        /// message box and returns an empty DataTable with no columns.
        /// </summary>
        public DataTable QueryStatistics(string Server_ip, string Server_db, string Server_uid, string Server_pwd, string sql)
        {
            SqlConnection mysc = null;
            DataTable dtResult = new DataTable();
            try
            {
                // The builder quotes the server, database, user and password values into a valid
                // connection string; the sql text itself runs exactly as passed.
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                csb.DataSource = Server_ip;
                csb.InitialCatalog = Server_db;
                csb.UserID = Server_uid;
                csb.Password = Server_pwd;
                string connStr = csb.ConnectionString; //连接串

                mysc = new SqlConnection(connStr);
                mysc.Open();
                SqlDataAdapter mda = new SqlDataAdapter(sql, mysc);
                DataSet mds = new DataSet();
                mda.Fill(mds);
                // A statement that returns no result set leaves Tables empty, so indexing it
                // throws and lands in the catch.
                dtResult=mds.Tables[0];
            }
            catch (Exception ex)
            {
                MessageBox.Show("网络异常!");
            }
            finally
            {
                // Closes the connection on success and on failure; mysc stays null when the
                // builder or constructor failed first.
                if (mysc != null)
                {
                    mysc.Close();

                }

            }
            return dtResult;
        }



        /// <summary>
        /// JSON POST with no error handling: network or HTTP errors reach the caller as exceptions
        /// instead of a message box, and no User-Agent is set.
        /// </summary>
        public string Post(string str, string url)
        {
            string result = "";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = sContentType;
            byte[] postBytes = Encoding.UTF8.GetBytes(str);
            // ContentLength counts UTF-8 bytes, not characters: one Chinese character is 3 bytes.
            req.ContentLength = postBytes.Length;
            using (Stream stream = req.GetRequestStream())
            {
                stream.Write(postBytes, 0, postBytes.Length);
                stream.Close();
            }
            HttpWebResponse response = (HttpWebResponse)req.GetResponse();
            Stream backstr = response.GetResponseStream();   //返回流
            using (StreamReader sr = new StreamReader(backstr, Encoding.UTF8))
            {
                result = sr.ReadToEnd();
            }
            return result;


        }


        /// <summary>
        /// Shared by the four PostDataToUrl variants; Post and the GET helpers don't send this
        /// User-Agent.
        /// </summary>
        private const string sUserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        private const string sContentType = "application/json";

        private const string sContentTypeWf = "application/xml";

        private const string sRequestEncoding = "ascii";
        private const string sResponseEncoding = "utf-8";




        /// <summary>
        /// Encodes the text as UTF-8 and posts it with Content-Type application/xml and no extra
        /// header; the guide form sends its JSON request this way.
        /// </summary>
        public string wfPostDataToUrl(string data, string url)
            {
            System.Text.Encoding encoding = Encoding.GetEncoding(sResponseEncoding);
            System.Byte[] byteArray = encoding.GetBytes(data);
            return PostDataToUrl_wf(byteArray, url);
        }
        private static string PostDataToUrl_wf(byte[] data, string url)
        {
            Dictionary<String, String> headerDic = new Dictionary<string, string>();
            WebRequest req = WebRequest.Create(url);
            HttpWebRequest httpReq = req as HttpWebRequest;

            // WebRequest.Create returns a non-HTTP request for schemes such as file. This throw,
            // like a malformed url, happens before the try, so it reaches the caller instead of
            // the message box.
            if (httpReq == null)
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));

            httpReq.UserAgent = sUserAgent;
            httpReq.ContentType = sContentTypeWf;
            httpReq.Method = "POST";
            httpReq.ContentLength = data.Length;

            // Anything thrown from here on ends in the message box and an empty return, including
            // the rethrown GetResponse error and the WebException raised for HTTP error statuses.
            try
            {
                Stream outStream = httpReq.GetRequestStream();
                outStream.Write(data, 0, data.Length);
                outStream.Close();

                Stream inStream = null;
                try
                {
                    inStream = httpReq.GetResponse().GetResponseStream();



                }
                catch (Exception ex)
                {
                    throw ex;
                }


                string outString = string.Empty;
                // The reply is always decoded as UTF-8, whatever charset the server declares.
                using (StreamReader sr = new StreamReader(inStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                { outString = sr.ReadToEnd(); }
                inStream.Close();



                return outString;
            }
            catch
            {
                MessageBox.Show("服务器请求失败");
                return "";
 

            }
        }




        /// <summary>
        /// Same exchange as wfPostDataToUrl, but with Content-Type application/json and an appId
        /// header.
        /// </summary>
        public string jgPostDataToUrl(string data, string url, string appid)
        {
            System.Text.Encoding encoding = Encoding.GetEncoding(sResponseEncoding);
            System.Byte[] byteArray = encoding.GetBytes(data);
           return PostDataToUrl_jg(byteArray, url, appid);
        }
        private static string PostDataToUrl_jg(byte[] data, string url, string appid)
        {
            WebRequest req = WebRequest.Create(url);
            HttpWebRequest httpReq = req as HttpWebRequest;

            if (httpReq == null)
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));

            httpReq.UserAgent = sUserAgent;
            httpReq.ContentType = sContentType;
            httpReq.Method = "POST";
            WebHeaderCollection headers = httpReq.Headers;

            // Add parses the single "name:value" string into an appId header carrying the given
            // value.
            headers.Add("appId:" + appid);



            httpReq.ContentLength = data.Length;

            try
            {
                Stream outStream = httpReq.GetRequestStream();
                outStream.Write(data, 0, data.Length);
                outStream.Close();

                Stream inStream = null;
                try
                {
                    inStream = httpReq.GetResponse().GetResponseStream();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                
                string outString = string.Empty;
                using (StreamReader sr = new StreamReader(inStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                { outString = sr.ReadToEnd(); }
                inStream.Close();

                return outString;
            }
            catch
            {
                MessageBox.Show("服务器请求失败");
                return "";

            }
        }



        /// <summary>
        /// As jgPostDataToUrl, but the extra header is token instead of appId.
        /// </summary>
        public string jqPostDataToUrl(string data, string url, string token)
        {
            System.Text.Encoding encoding = Encoding.GetEncoding(sResponseEncoding);
            System.Byte[] byteArray = encoding.GetBytes(data);
            return PostDataToUrl_jq(byteArray, url, token);
        }
        private static string PostDataToUrl_jq(byte[] data, string url, string token)
        {
            WebRequest req = WebRequest.Create(url);
            HttpWebRequest httpReq = req as HttpWebRequest;

            if (httpReq == null)
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));

            httpReq.UserAgent = sUserAgent;
            httpReq.ContentType = sContentType;
            httpReq.Method = "POST";
            WebHeaderCollection headers = httpReq.Headers;

            headers.Add("token:" + token);



            httpReq.ContentLength = data.Length;

            try
            {
                Stream outStream = httpReq.GetRequestStream();
                outStream.Write(data, 0, data.Length);
                outStream.Close();

                Stream inStream = null;
                try
                {
                    inStream = httpReq.GetResponse().GetResponseStream();
                }
                catch (Exception ex)
                {
                    throw ex;
                }


                string outString = string.Empty;
                using (StreamReader sr = new StreamReader(inStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                { outString = sr.ReadToEnd(); }
                inStream.Close();

                return outString;
            }
            catch
            {
                MessageBox.Show("服务器请求失败");
                return "";

            }
        }



        /// <summary>
        /// Plain JSON POST: UTF-8 body, no extra header, and failures shown as a message box and
        /// returned as "".
        /// </summary>
        public string PostDataToUrl(string data, string url)
        {
            System.Text.Encoding encoding = Encoding.GetEncoding(sResponseEncoding);
            System.Byte[] byteArray = encoding.GetBytes(data);
            // Resolves to the private byte[] overload because byteArray is byte[].
            return PostDataToUrl(byteArray, url);
        }
        private static string PostDataToUrl(byte[] data, string url)
        {
            WebRequest req = WebRequest.Create(url);
            HttpWebRequest httpReq = req as HttpWebRequest;

            if (httpReq == null)
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));

            httpReq.UserAgent = sUserAgent;
            httpReq.ContentType = sContentType;
            httpReq.Method = "POST";
            httpReq.ContentLength = data.Length;

            try
            {
                Stream outStream = httpReq.GetRequestStream();
                outStream.Write(data, 0, data.Length);
                outStream.Close();

                Stream inStream = null;
                try
                {
                    inStream = httpReq.GetResponse().GetResponseStream();



                }
                catch (Exception ex)
                {
                    throw ex;
                }


                string outString = string.Empty;
                using (StreamReader sr = new StreamReader(inStream, System.Text.Encoding.GetEncoding(sResponseEncoding)))
                { outString = sr.ReadToEnd(); }
                inStream.Close();



                return outString;
            }
            catch
            {
                MessageBox.Show("服务器请求失败");
                return "";

               
            }
        }



        /// <summary>
        /// Returns the body of a GET as text, or "" after a message box when creating, sending or
        /// reading fails.
        /// </summary>
        public string http_get(string uk)
        {
            try
            {
                HttpWebRequest request;
                request = WebRequest.Create(uk) as HttpWebRequest;
                request.ContentType = "text/html";
                request.Method = "Get";

                HttpWebResponse Response = request.GetResponse() as HttpWebResponse;
                // GetResponse already throws for error statuses, so this branch sees only other
                // non-OK codes; it shows a message box and still reads and returns the body.
                if (Response.StatusCode != HttpStatusCode.OK)
                {
                    System.Windows.Forms.MessageBox.Show(" error code1:");

                }
                Stream responseStream = Response.GetResponseStream();
                // Decoded as GB2312 unless the body starts with a byte-order mark, which the true
                // argument lets override it.
                StreamReader Reader = new StreamReader(responseStream, Encoding.GetEncoding("GB2312"), true);
                string html = Reader.ReadToEnd();

                responseStream.Dispose();
                Reader.Dispose();
                Response.Close();
                responseStream.Close();
                return html;
            }
            catch (Exception)
            {
                MessageBox.Show("服务器请求失败");
                return "";
            }
        }

        /// <summary>
        /// Same as http_get, but decodes with UTF-8 instead of GB2312.
        /// </summary>
        public string http_get_utf8(string uk)
        {
            try
            {
                HttpWebRequest request;
                request = WebRequest.Create(uk) as HttpWebRequest;
                request.ContentType = "text/html";
                request.Method = "Get";

                HttpWebResponse Response = request.GetResponse() as HttpWebResponse;
                if (Response.StatusCode != HttpStatusCode.OK)
                {
                    System.Windows.Forms.MessageBox.Show(" error code1:");

                }
                Stream responseStream = Response.GetResponseStream();
                StreamReader Reader = new StreamReader(responseStream, Encoding.UTF8);
                string html = Reader.ReadToEnd();

                responseStream.Dispose();
                Reader.Dispose();
                Response.Close();
                responseStream.Close();
                return html;
            }
            catch (Exception)
            {
                MessageBox.Show("服务器请求失败");
                return "";
            }
        }



        /// <summary>
        /// Turns each UTF-16 code unit into four lowercase hex digits, low byte first: "A" gives
        /// "4100" and "中" (U+4E2D) gives "2d4e". CodingToCharacter reverses it.
        /// </summary>
        public string CharacterToCoding(string character)
        {
            string result = "";
            for (int i = 0; i < character.Length; i++)
            {
                byte[] strBuffer = Encoding.Unicode.GetBytes(character.Substring(i, 1));
                string n1 = Convert.ToString(strBuffer[0], 16);
                if (n1.Length == 1)
                    n1 = "0" + n1;
                string n2 = Convert.ToString(strBuffer[1], 16);
                if (n2.Length == 1)
                    n2 = "0" + n2;
                result += n1 + n2;
            }
            return result;
        }

        /// <summary>
        /// Inverse of CharacterToCoding: each 4-digit group is two bytes, low byte first, read as
        /// one UTF-16 unit, so "4100" gives "A". A non-hex digit makes Convert.ToByte throw
        /// FormatException.
        /// </summary>
        public string CodingToCharacter(string coding)
        {
            string result = "";
            if (coding.Length % 4 != 0)
            {
                throw new Exception("编码格式不正确");
            }
            for (int i = 0; i < coding.Length; i += 4)
            {
                byte[] strBuffer = new byte[2];
                string n1 = coding.Substring(i, 2);
                strBuffer[0] = Convert.ToByte(n1, 16);
                string n2 = coding.Substring(i + 2, 2);
                strBuffer[1] = Convert.ToByte(n2, 16);
                string temp = Encoding.Unicode.GetString(strBuffer);
                result += temp;
            }
            return result;
        }
        /// <summary>
        /// Splits qwm into a high and a low byte, seeks to a 32-byte record in filename and reads
        /// it into c, then returns 0 whatever was read.
        /// </summary>
        public int showhz(int qwm, string filename)
        {
            int i;
            byte[] b = new byte[2];
            byte[] c = new byte[32];
            b[0] = (byte)(qwm / 256);
            b[1] = (byte)(qwm % 256);
            using (FileStream aFile = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // Example: qwm 45217 gives bytes 176 and 161, so the offset is 32 * ((176 - 161) *
                // 94 + 0) = 45120. A byte below 161 gives a negative offset, and Seek throws.
                long address = 32 * ((b[0] - 161) * 94 + b[1] - 161);
                aFile.Seek(address, SeekOrigin.Begin);
                for (i = 0; i < 32; i++)
                    c[i] = Convert.ToByte(aFile.ReadByte());
            }
            return 0;

        }





        public int printTest_ls_2_s(int size, string ser, string ma6, string pzh, string token, string ver1)
        {
            return 1;

        }


    }
}

/*
 * Builds a text identifier for the machine from the physical addresses of its running network
 * interfaces, the processor IDs reported by WMI and the serial number of one disk drive. The
 * result is computed on the first call and kept in a static field, so later calls return the same
 * string without querying the hardware again. Each of the two query blocks swallows its own
 * exceptions, so whatever was gathered before a failure is kept.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;

namespace Education.Base
{
    public class MachineCodeHelper
    {
        /// <summary>
        /// Cached result; null or empty means the next call rebuilds it.
        /// </summary>
        private static string _MachineCode;

        public static string GetMachineCode()
        {
            if (string.IsNullOrEmpty(_MachineCode))
            {
                try
                {
                    // 获取MAC
                    string mac = "";
                    NetworkInterface[] networkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface ni in networkInterfaces)
                    {
                        // Interfaces that are not up or that report an empty address are skipped,
                        // and each kept address is followed by a comma.
                        if (ni.OperationalStatus == OperationalStatus.Up && !string.IsNullOrEmpty(ni.GetPhysicalAddress().ToString().Trim()))
                        {
                            mac = mac + ni.GetPhysicalAddress().ToString() + ",";
                        }
                    }
                    _MachineCode = "MAC:" + mac;
                }
                catch (Exception)
                {
                }

                try
                {
                    // 获取CPU序列号代码
                    ManagementClass mc = new ManagementClass("Win32_Processor");
                    ManagementObjectCollection moc = mc.GetInstances();

                    foreach (ManagementObject mo in moc)
                    {
                        if (!string.IsNullOrEmpty(mo.Properties["ProcessorId"].Value.ToString().Trim()))
                            _MachineCode += ",CPUID:" + mo.Properties["ProcessorId"].Value.ToString() + ",";
                    }

                    // 获取硬盘序列号，只取一个硬盘序列号。
                    ManagementClass mcDisk = new ManagementClass("Win32_DiskDrive");
                    ManagementObjectCollection colDisk = mcDisk.GetInstances();
                    string serNum = "";
                    foreach (ManagementObject moDisk in colDisk)
                    {
                        // Because serNum always starts with the label, it is never blank, so the
                        // loop stops at the first disk.
                        serNum = ",DISK:" + moDisk["SerialNumber"].ToString();
                        if (!string.IsNullOrEmpty(serNum.Trim()))
                        {
                            break;
                        }
                    }
                    _MachineCode += serNum + ",";
                }
                catch (Exception)
                {
                }

                if (string.IsNullOrEmpty(_MachineCode))
                    throw new Exception("机器码读取出错，请联系客户服务热线：000-00000000。");
                // Strips the MAC and CPUID labels but keeps DISK, so "MAC:A1,,CPUID:X,,DISK:S,"
                // becomes "A1,,X,,DISK:S,".
                _MachineCode = _MachineCode.Replace("MAC:", "").Replace("CPUID:", "").Trim(new char[] { '|' });
                // Caps the identifier at 200 characters.
                _MachineCode = _MachineCode.Substring(0, _MachineCode.Length > 200 ? 200 : _MachineCode.Length);
            }
            return _MachineCode;
        }
    }
}

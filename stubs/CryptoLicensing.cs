// Stand-in for the LogicNP CryptoLicensing library, which cannot be had here. It always refuses:
// no licence is ever stored or valid, Load finds nothing, the status is never Licensed and no
// licence is an evaluation. Only the machine code is real, computed from this machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStorageMode { ToRegistry, ToFile }

    public enum LicenseStatus { Invalid }

    public class CryptoLicense : IDisposable
    {
        public string ValidationKey { get; set; }
        public LicenseStorageMode StorageMode { get; set; }
        public string LicenseCode { get; set; }
        public bool DetectDateRollback { get; set; }

        public LicenseStatus Status => LicenseStatus.Invalid;
        public string MachineCodeAsString => string.Empty;
        public bool HasMaxUsageDays => false;
        public int RemainingUsageDays => 0;
        public DateTime DateExpires => DateTime.MinValue;

        public bool Load() => false;

        public void Save()
        {
        }

        public void Remove()
        {
            LicenseCode = null;
        }

        public bool IsEvaluationLicense() => false;

        public bool IsFeaturePresentEx(int feature) => false;

        /// <summary>Shows nothing for an invalid licence and tells the caller not to go on.</summary>
        public bool ShowEvaluationInfoDialog(string caption, string message) => false;

        public string GetUserDataFieldValue(string field, string defaultValue) => defaultValue;

        public string GetLocalMachineCodeAsString()
        {
            string machine = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion;
            using (SHA1 sha = SHA1.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(machine)));
            }
        }

        public void Dispose()
        {
        }
    }
}

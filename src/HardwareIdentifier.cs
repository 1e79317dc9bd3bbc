/*
 * Reads the BIOS UUID and the serial number of the disk that holds the system drive through WMI,
 * and turns them into a short hexadecimal hardware ID. Get collects both values once, and later
 * calls derive everything from those two properties. GetError records which values are missing or
 * unusable, and HasEnoughInformation accepts the machine if at least one value is usable.
 * ComputeHash, GeneratePassword, WriteTo and ShowErrorMessage build on that check. The disk serial
 * is found by following WMI association classes from the system drive letter to its partition and
 * then to its physical disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace VncGuiApp
{
    internal class HardwareIdentifier
    {
        /// <summary>
        /// Bit flags for GetError: bits 0–3 describe the BIOS UUID and bits 4–7 the disk serial, so
        /// one value can report problems with both sources.
        /// </summary>
        [Flags]
        enum Error
        {
            None = 0,
            NoBiosUuid = 1 << 0,
            BiosUuidInBlackList = 1 << 1,
            NoDiskSerialNumber = 1 << 4,
            DiskSerialNumberTooShort = 1 << 5,

            /// <summary>
            /// The two masks split an error value by source; for example 0x12 (BiosUuidInBlackList
            /// | NoDiskSerialNumber) has both groups non-zero.
            /// </summary>
            BiosUuidMask = 0x0F,
            DiskSerialNumberMask = 0xF0,
        }

        /// <summary>
        /// Serials shorter than this are flagged as too short, for example a 5-character serial
        /// gives DiskSerialNumberTooShort.
        /// </summary>
        private const int MINIMUM_DISK_SERIAL_NUMBER_LENGTH = 6;
        /// <summary>
        /// Appended after the hash by GeneratePassword.
        /// </summary>
        private const char HARDWARE_ID_AUTH_MARKER = '\xB';

        /// <summary>
        /// UUIDs that count as unusable even when WMI returns them: all zeros and all ones.
        /// </summary>
        private static readonly Guid[] BIOS_GUID_BLACKLIST = {
            Guid.Empty,
            new Guid("{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}")
        };

        /// <summary>
        /// Raw WMI UUID string, or null when WMI reports no value.
        /// </summary>
        public string BiosUuid
        {
            get;
            private set;
        }

        /// <summary>
        /// Null when the disk chain in GetDiskSerialNumber breaks at any step or the drive reports
        /// no serial.
        /// </summary>
        public string DiskSerialNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Private, so instances only come from Get, which fills both properties.
        /// </summary>
        private HardwareIdentifier()
        {
        }

        public static HardwareIdentifier Get()
        {
            return new HardwareIdentifier()
            {
                BiosUuid = GetBiosUuid(),
                DiskSerialNumber = GetDiskSerialNumber(),
            };
        }

        public bool HasEnoughInformation()
        {
            // Both sources are checked in a single call, so each mask tests its own half of the
            // same result.
            Error error = GetError();

            bool biosUuidIsOk = (error & Error.BiosUuidMask) == 0;
            bool diskSerialNumberIsOk = (error & Error.DiskSerialNumberMask) == 0;
            // Either source is enough. For example, a blacklisted UUID (0x02) together with a
            // valid serial passes.
            return biosUuidIsOk || diskSerialNumberIsOk;
        }

        private Error GetError()
        {
            Error error = Error.None;
            // Null and blacklisted are mutually exclusive for each source, so at most one flag per
            // group is set.
            if (BiosUuid == null)
            {
                error |= Error.NoBiosUuid;
            }
            else if (BIOS_GUID_BLACKLIST.Contains(new Guid(BiosUuid)))
            {
                error |= Error.BiosUuidInBlackList;
            }

            if (DiskSerialNumber == null)
            {
                error |= Error.NoDiskSerialNumber;
            }
            else if (DiskSerialNumber.Length < MINIMUM_DISK_SERIAL_NUMBER_LENGTH)
            {
                error |= Error.DiskSerialNumberTooShort;
            }

            return error;
        }

        public int GetErrorCode()
        {
            return (int) GetError();
        }

        /// <summary>
        /// Builds a record for each input (a tag byte, a 4-byte length, then the UTF-8 bytes) and
        /// hashes it with MD5. The tag advances even for null inputs, so position is encoded.
        /// Hash("a", null) writes tag 1 while Hash(null, "a") writes tag 2, which gives two
        /// different digests.
        /// </summary>
        private static string Hash(params string[] inputs)
        {
            MD5CryptoServiceProvider hashProvider = new MD5CryptoServiceProvider();
            Encoding encoding = Encoding.UTF8;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            byte tag = 1;
            foreach (string input in inputs)
            {
                if (input != null)
                {
                    writer.Write(tag);
                    writer.Write(encoding.GetByteCount(input));
                    writer.Write(encoding.GetBytes(input));
                }
                tag++;
            }

            writer.Flush();
            // Rewinds the stream so ComputeHash reads it from the start and not from the end.
            stream.Position = 0;

            byte[] digest = hashProvider.ComputeHash(stream);
            // Keeps the first 8 of MD5's 16 bytes as lowercase hex, which always gives 16
            // characters.
            return string.Join(string.Empty, digest.Take(8).Select(x => string.Format("{0:x2}", x)).ToArray());
        }

        public string ComputeHash()
        {
            if (!HasEnoughInformation())
            {
                throw new InvalidOperationException("Not enough information.");
            }
            // Both values are hashed as stored, so a source that fails GetError still goes into
            // the hash when the other one passed.
            return Hash(BiosUuid, DiskSerialNumber);
        }

        public string GeneratePassword(string password)
        {
            // The result is the caller's text, then 16 hex characters, then the marker character.
            return password + ComputeHash() + HARDWARE_ID_AUTH_MARKER;
        }

        public void ShowErrorMessage(IWin32Window window)
        {
            if (!HasEnoughInformation())
            {
                // Shown only when neither source is usable. The number is the flag value, for
                // example no UUID and no serial gives 1 | 16, shown as " (17)".
                MessageBox.Show(
                    window,
                    VncView.CouldNotGetHardwareIdentifier + string.Format(" ({0})", GetErrorCode()),
                    VncView.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        public void WriteTo(string filename)
        {
            // FileMode.Create overwrites any existing file.
            using (var stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                StreamWriter outputStream = new StreamWriter(stream);
                outputStream.Write("ID: ");
                outputStream.Write(ComputeHash());
                outputStream.WriteLine();
                // The StreamWriter is never disposed, so this flush is what moves its buffered
                // text into the FileStream before the using block closes it.
                outputStream.Flush();
            }
        }

        private static IEnumerable<ManagementObject> Typed(ManagementObjectCollection moc)
        {
            return moc.Cast<ManagementObject>();
        }

        /// <summary>
        /// Enumerable.Single throws unless the WMI class has exactly one instance.
        /// </summary>
        private static ManagementObject Single(string className)
        {
            using (ManagementClass mc = new ManagementClass(className))
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                return Typed(moc).Single();
            }
        }

        private static string GetBiosUuid()
        {
            using (ManagementObject product = Single("Win32_ComputerSystemProduct"))
            {
                return (string) product["UUID"];
            }
        }

        private static string GetSystemDrive()
        {
            using (ManagementObject os = Single("Win32_OperatingSystem"))
            {
                return (string) os["SystemDrive"];
            }
        }

        /// <summary>
        /// Lets a chain of lookups pass a null result on: a null object yields null. Otherwise its
        /// condKey property becomes the value to search for.
        /// </summary>
        private static ManagementObject SearchFor(
            string className,
            string condPathKey,
            string condKey,
            ManagementObject condObject,
            string resultPathKey,
            StringComparison comparison = StringComparison.Ordinal)
        {
            if (condObject == null)
            {
                return null;
            }
            else
            {
                return SearchFor(
                    className,
                    condPathKey,
                    condKey, 
                    (string) condObject[condKey],
                    resultPathKey,
                    comparison);
            }
        }

        /// <summary>
        /// Scans every instance of the association class, opens the object its condPathKey path
        /// points to, and compares that object's condKey with condValue. The first match returns a
        /// new object opened from the instance's resultPathKey path. Null is returned when nothing
        /// matches.
        /// </summary>
        private static ManagementObject SearchFor(
            string className,
            string condPathKey,
            string condKey,
            string condValue,
            string resultPathKey,
            StringComparison comparison = StringComparison.Ordinal)
        {
            if (condValue == null)
            {
                return null;
            }

            using (ManagementClass mc = new ManagementClass(className))
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (ManagementObject mobj in Typed(moc))
                {
                    // Each enumerated instance is disposed whether or not it matches, because only
                    // the newly created result object leaves the method.
                    using (mobj)
                    using (ManagementObject condTarget = new ManagementObject((string) mobj[condPathKey]))
                    {
                        if (string.Equals(condValue, (string) condTarget[condKey], comparison))
                        {
                            return new ManagementObject((string) mobj[resultPathKey]);
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Follows this chain: system drive (e.g. "C:"), its root directory "C:\", the logical
        /// disk, its partition, the physical disk, and then SerialNumber. All comparisons ignore
        /// case.
        /// </summary>
        private static string GetDiskSerialNumber()
        {
            string systemDrive = GetSystemDrive();
            string systemDriveRoot = systemDrive + @"\";

            // A null from any step makes each later step return null, and a using statement
            // accepts null, so no step throws because an earlier one failed.
            using (var logicalDisk = SearchFor(
                "Win32_LogicalDiskRootDirectory", "PartComponent", "Name", systemDriveRoot,
                "GroupComponent", StringComparison.OrdinalIgnoreCase))
            using (var partition = SearchFor(
                "Win32_LogicalDiskToPartition", "Dependent", "DeviceID", logicalDisk,
                "Antecedent", StringComparison.OrdinalIgnoreCase))
            using (var diskDrive = SearchFor(
                "Win32_DiskDriveToDiskPartition", "Dependent", "DeviceID", partition,
                "Antecedent", StringComparison.OrdinalIgnoreCase))
            {
                if (diskDrive != null)
                {
                    return (string) diskDrive["SerialNumber"];
                }
                else
                {
                    return null;
                }
            }
        }
    }
}

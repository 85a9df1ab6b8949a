/*
 * Checks that Archive writes a record struct to a file and reads it back unchanged. It also checks
 * that Load_Manage returns the default it is given when the file is missing, and overlays only as
 * many leading bytes as a short file holds. xUnit builds a new instance for each test, so each
 * test gets its own temp path, which Dispose deletes.
 */
using System;
using System.IO;
using Xunit;

namespace SJ_FreeSoft_Main.Tests
{
    /// <summary>Archive: the fixed-layout records saved to and loaded from disk.</summary>
    public unsafe class ArchiveTests : IDisposable
    {
        /// <summary>
        /// The path gets a random GUID so no two instances share a file; nothing creates the file
        /// until a test writes it.
        /// </summary>
        private readonly string m_path = Path.Combine(Path.GetTempPath(), "sj_archive_" + Guid.NewGuid().ToString("N"));

        public void Dispose() { if (File.Exists(m_path)) File.Delete(m_path); }

        [Fact]
        public void Measurement_Record_Round_Trip()
        {
            var eva = new StructDll.MEAS_EVA_G_A();
            eva.meas_e = 3;
            eva.eva.eva_tra = 4.5f;
            eva.eva.stand = 7;
            eva.eva.motif_a = 2;

            var archive = new Archive();
            archive.Save_Manage(m_path, eva);
            var back = (StructDll.MEAS_EVA_G_A)archive.Load_Manage(m_path, new StructDll.MEAS_EVA_G_A(), typeof(StructDll.MEAS_EVA_G_A));

            Assert.Equal(eva, back);
        }

        [Fact]
        public void Missing_Or_Short_File_Keeps_The_Defaults()
        {
            var archive = new Archive();
            var fallback = new STRUCT_SAVE.BASE_TOTAL { unit = 1, lang = 2, dot = 3 };

            // No file exists yet, so the fallback comes back as it was.
            var missing = (STRUCT_SAVE.BASE_TOTAL)archive.Load_Manage(m_path, fallback, typeof(STRUCT_SAVE.BASE_TOTAL));
            Assert.Equal(2, missing.lang);

            // The file now holds only four bytes, the int 9.
            File.WriteAllBytes(m_path, BitConverter.GetBytes(9));
            var shortened = (STRUCT_SAVE.BASE_TOTAL)archive.Load_Manage(m_path, fallback, typeof(STRUCT_SAVE.BASE_TOTAL));
            // Only the first four bytes land in the struct, so unit becomes 9 while lang 2 and dot
            // 3 keep their fallback values.
            Assert.Equal(9, shortened.unit);
            Assert.Equal(2, shortened.lang);
            Assert.Equal(3, shortened.dot);
        }
    }
}

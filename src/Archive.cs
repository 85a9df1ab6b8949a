/*
 * Stores a marshalable struct as its raw unmanaged bytes in a file and reads it back. Save_Manage
 * marshals the value into a temporary unmanaged buffer, and Save writes exactly that many bytes.
 * Load_Manage fills a buffer from the passed value, lets Load overwrite it from the file, then
 * marshals it back to the requested type.
 */
namespace SJ_FreeSoft_Main
{
    class Archive
    {
        public void Folder(string path)
        {
            if (!System.IO.Directory.Exists(path))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                catch {

                }
            }
        }
        public void Save_Manage(string path, object structt)
        {
            int _Read_Size = System.Runtime.InteropServices.Marshal.SizeOf(structt);
            System.IntPtr _Temp_Pointer_Send = System.Runtime.InteropServices.Marshal.AllocHGlobal(_Read_Size);
            try
            {
                System.Runtime.InteropServices.Marshal.StructureToPtr(structt, _Temp_Pointer_Send, false);
                Save(path, _Temp_Pointer_Send, _Read_Size);
            }
            finally
            {
                // Runs even when StructureToPtr or Save throws, so the unmanaged buffer is
                // released on every path.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(_Temp_Pointer_Send);
            }
        }
        public object Load_Manage(string path, object structt, System.Type type)
        {
            int _Read_Size = System.Runtime.InteropServices.Marshal.SizeOf(structt);
            System.IntPtr _Temp_Pointer_Send = System.Runtime.InteropServices.Marshal.AllocHGlobal(_Read_Size);
            object getval = structt;
            // The buffer starts as the passed value, so a short file replaces only its leading
            // bytes: a 4-byte file against a 12-byte struct keeps the last 8 bytes as given.
            System.Runtime.InteropServices.Marshal.StructureToPtr(structt, _Temp_Pointer_Send, false);
            // Load returns true on failure, so the buffer is converted back only after a
            // successful read.
            if (!Load(path, _Temp_Pointer_Send, _Read_Size))
            {
                try
                {
                    getval = System.Runtime.InteropServices.Marshal.PtrToStructure(_Temp_Pointer_Send, type);
                }
                catch {
                    getval = structt;
                }
            }
            System.Runtime.InteropServices.Marshal.FreeHGlobal(_Temp_Pointer_Send);
            return getval;
        }
        public void Save( string path, System.IntPtr buff, int size)
        {
            byte[] _Send_Buff = new byte[size];
            System.Runtime.InteropServices.Marshal.Copy(buff, _Send_Buff, 0, size);
            // FileMode.Create truncates an existing file, so an older, longer file leaves no
            // trailing bytes.
            using (System.IO.FileStream fsDumpStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                fsDumpStream.Write(_Send_Buff, 0, size);
            }
        }
        public bool Load(string path, System.IntPtr buff, int size)
        {
            bool _Error_Flag = false;
            try
            {
                System.IO.FileStream fsDumpStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                byte[] _Receive_Buff = new byte[fsDumpStream.Length];
                fsDumpStream.Read(_Receive_Buff, 0, _Receive_Buff.Length);
                // Copies the smaller of size and file length, so bytes past the struct's size are
                // ignored rather than written beyond the buffer.
                System.Runtime.InteropServices.Marshal.Copy(_Receive_Buff, 0, buff, (int)(size < fsDumpStream.Length ? size : fsDumpStream.Length));
                fsDumpStream.Close();
            }
            catch
            {
                _Error_Flag = true;
            }
            return _Error_Flag;
        }
    }
}

// HDF5DotNet: a small replacement of the HDF5DotNet package's calls that this program uses
// (src/RawData.cs, RawData.OptionsAndReading.cs, RawData.Workers.cs and
// RawData.ApsFilesAndPlotStyle.cs), with those members and no others. The original package is
// a Windows-only mixed-mode assembly; this one hands the work to Debian's HDF5 1.10 library,
// libhdf5_serial.so.103 (package libhdf5-103-1), through DllImport.
//
// Ids are libhdf5's 64-bit hid_t. A failed call (negative return) throws H5Exception, as the
// original package does; libhdf5's own printing of its error stack is turned off, so a failure
// the caller expects (H5G.open on a dataset, which the dataset walk relies on) prints nothing.
// Debian builds libhdf5 thread-safe, where that setting is kept per thread, so every call first
// makes sure it is off on the calling thread.

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HDF5DotNet
{
    /// <summary>Thrown when a libhdf5 call fails.</summary>
    public class H5Exception : Exception
    {
        public H5Exception(string message) : base(message) { }
    }

    /// <summary>An HDF5 identifier (hid_t).</summary>
    public abstract class H5Id
    {
        internal H5Id(long id) { Id = id; }

        internal long Id { get; }
    }

    /// <summary>A file or a group: a place from which paths are opened.</summary>
    public abstract class H5LocId : H5Id
    {
        internal H5LocId(long id) : base(id) { }
    }

    public sealed class H5FileId : H5LocId
    {
        internal H5FileId(long id) : base(id) { }
    }

    public sealed class H5GroupId : H5LocId
    {
        internal H5GroupId(long id) : base(id) { }
    }

    public sealed class H5DataSetId : H5Id
    {
        internal H5DataSetId(long id) : base(id) { }
    }

    public sealed class H5DataSpaceId : H5Id
    {
        internal H5DataSpaceId(long id) : base(id) { }
    }

    public sealed class H5DataTypeId : H5Id
    {
        internal H5DataTypeId(long id) : base(id) { }

        /// <summary>One of libhdf5's predefined types, e.g. H5T_STD_U16LE.</summary>
        public H5DataTypeId(H5T.H5Type type) : base(H5T.Predefined(type)) { }
    }

    public sealed class H5PropertyListId : H5Id
    {
        /// <summary>H5P_DEFAULT.</summary>
        public H5PropertyListId(H5P.Template template) : base(0) { }
    }

    public enum H5IndexType { NAME = 0 }                 // H5_INDEX_NAME

    public enum H5IterationOrder { INCREASING = 0 }      // H5_ITER_INC

    public enum H5IterationResult { CONTINUE = 0 }       // 0: go on with the next link

    /// <summary>Details of a link; no caller reads them, so none are filled in.</summary>
    public class H5LinkInfo { }

    public delegate H5IterationResult H5LIterateCallback(H5GroupId id, string objectName, H5LinkInfo info, object param);

    /// <summary>
    /// Wraps the caller's array (of any rank) with elements of type T; a read fills that array
    /// itself, pinned while libhdf5 writes into it.
    /// </summary>
    public class H5Array<T>
    {
        internal readonly Array Data;

        public H5Array(Array data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));
            if (data.GetType().GetElementType() != typeof(T))
                throw new ArgumentException("H5Array<" + typeof(T).Name + ">: the array holds " + data.GetType().GetElementType().Name);
            Data = data;
        }
    }

    public static class H5
    {
        public static void Open()
        {
            Native.Start();
        }
    }

    public static class H5F
    {
        public enum OpenMode { ACC_RDONLY = 0 }          // H5F_ACC_RDONLY

        public static H5FileId open(string filename, OpenMode mode)
        {
            Native.Start();
            return new H5FileId(Native.Check(Native.H5Fopen(filename, (uint)mode, 0), "H5F.open '" + filename + "'"));
        }

        public static void close(H5FileId fileId)
        {
            Native.Start();
            Native.Check(Native.H5Fclose(fileId.Id), "H5F.close");
        }

        public static bool is_hdf5(string filename)
        {
            Native.Start();
            return Native.Check(Native.H5Fis_hdf5(filename), "H5F.is_hdf5 '" + filename + "'") > 0;
        }
    }

    public static class H5G
    {
        /// <summary>Opens a group; throws when the path names anything else, such as a dataset.</summary>
        public static H5GroupId open(H5LocId locId, string name)
        {
            Native.Start();
            return new H5GroupId(Native.Check(Native.H5Gopen2(locId.Id, name, 0), "H5G.open '" + name + "'"));
        }

        public static void close(H5GroupId groupId)
        {
            Native.Start();
            Native.Check(Native.H5Gclose(groupId.Id), "H5G.close");
        }
    }

    public static class H5L
    {
        /// <summary>Calls the callback with each link name of the group, in the given order.</summary>
        public static void iterate(H5GroupId groupId, H5IndexType indexType, H5IterationOrder order,
            ref ulong position, H5LIterateCallback callback, object param)
        {
            Native.Start();
            Exception thrown = null;
            // An exception must not unwind through libhdf5's frames: it is kept, iteration is
            // stopped with a failure, and it is thrown again here.
            Native.LinkCallback op = (group, name, info, data) =>
            {
                try
                {
                    return (int)callback(new H5GroupId(group), Marshal.PtrToStringAnsi(name), new H5LinkInfo(), param);
                }
                catch (Exception e)
                {
                    thrown = e;
                    return -1;
                }
            };
            int result = Native.H5Literate(groupId.Id, (int)indexType, (int)order, ref position, op, IntPtr.Zero);
            GC.KeepAlive(op);
            if (thrown != null)
                ExceptionDispatchInfo.Capture(thrown).Throw();
            Native.Check(result, "H5L.iterate");
        }
    }

    public static class H5D
    {
        public static H5DataSetId open(H5LocId locId, string name)
        {
            Native.Start();
            return new H5DataSetId(Native.Check(Native.H5Dopen2(locId.Id, name, 0), "H5D.open '" + name + "'"));
        }

        public static void close(H5DataSetId dataSetId)
        {
            Native.Start();
            Native.Check(Native.H5Dclose(dataSetId.Id), "H5D.close");
        }

        public static H5DataSpaceId getSpace(H5DataSetId dataSetId)
        {
            Native.Start();
            return new H5DataSpaceId(Native.Check(Native.H5Dget_space(dataSetId.Id), "H5D.getSpace"));
        }

        /// <summary>The dataset's own type, as libhdf5 lays it out in memory.</summary>
        public static H5DataTypeId getType(H5DataSetId dataSetId)
        {
            Native.Start();
            return new H5DataTypeId(Native.Check(Native.H5Dget_type(dataSetId.Id), "H5D.getType"));
        }

        /// <summary>Reads the whole dataset into the array.</summary>
        public static void read<T>(H5DataSetId dataSetId, H5DataTypeId typeId, H5Array<T> data)
        {
            Native.Start();
            long space = Native.Check(Native.H5Dget_space(dataSetId.Id), "H5D.read: H5Dget_space");
            long points;
            try
            {
                points = Native.Check(Native.H5Sget_simple_extent_npoints(space), "H5D.read: H5Sget_simple_extent_npoints");
            }
            finally
            {
                Native.H5Sclose(space);
            }
            Read(dataSetId, typeId, 0, 0, 0, data, points);   // 0, 0, 0: H5S_ALL, H5S_ALL, H5P_DEFAULT
        }

        /// <summary>Reads the file space's selection into the memory space's selection of the array.</summary>
        public static void read<T>(H5DataSetId dataSetId, H5DataTypeId typeId, H5DataSpaceId memSpaceId,
            H5DataSpaceId fileSpaceId, H5PropertyListId xferListId, H5Array<T> data)
        {
            Native.Start();
            // The array must reach the last element that the memory selection covers.
            long[] dims = H5S.getSimpleExtentDims(memSpaceId);
            long[] start = new long[dims.Length];
            long[] end = new long[dims.Length];
            Native.Check(Native.H5Sget_select_bounds(memSpaceId.Id, start, end), "H5D.read: H5Sget_select_bounds");
            long last = 0;
            for (int i = 0; i < dims.Length; ++i)
                last = last * dims[i] + end[i];
            Read(dataSetId, typeId, memSpaceId.Id, fileSpaceId.Id, xferListId.Id, data, last + 1);
        }

        /// <summary>Reads a dataset of one element.</summary>
        public static void readScalar<T>(H5DataSetId dataSetId, H5DataTypeId typeId, ref T data)
        {
            T[] one = new T[1];
            read(dataSetId, typeId, new H5Array<T>(one));
            data = one[0];
        }

        private static void Read<T>(H5DataSetId dataSetId, H5DataTypeId typeId, long memSpace, long fileSpace,
            long xferList, H5Array<T> data, long elements)
        {
            long size = (long)Native.H5Tget_size(typeId.Id);
            if (size != Marshal.SizeOf(typeof(T)))
                throw new H5Exception("H5D.read: the type is " + size + " bytes, " + typeof(T).Name + " is " + Marshal.SizeOf(typeof(T)));
            if (elements > data.Data.Length)
                throw new H5Exception("H5D.read: " + elements + " elements do not fit in an array of " + data.Data.Length);
            GCHandle pin = GCHandle.Alloc(data.Data, GCHandleType.Pinned);
            try
            {
                Native.Check(Native.H5Dread(dataSetId.Id, typeId.Id, memSpace, fileSpace, xferList, pin.AddrOfPinnedObject()), "H5D.read");
            }
            finally
            {
                pin.Free();
            }
        }
    }

    public static class H5S
    {
        public enum SelectOperator { SET = 0 }           // H5S_SELECT_SET

        public static long[] getSimpleExtentDims(H5DataSpaceId spaceId)
        {
            Native.Start();
            long[] dims = new long[Rank(spaceId)];
            Native.Check(Native.H5Sget_simple_extent_dims(spaceId.Id, dims, null), "H5S.getSimpleExtentDims");
            return dims;
        }

        public static void close(H5DataSpaceId spaceId)
        {
            Native.Start();
            Native.Check(Native.H5Sclose(spaceId.Id), "H5S.close");
        }

        public static H5DataSpaceId create_simple(int rank, long[] dims)
        {
            Native.Start();
            if (dims.Length != rank)
                throw new ArgumentException("H5S.create_simple: rank " + rank + " with " + dims.Length + " dimensions");
            return new H5DataSpaceId(Native.Check(Native.H5Screate_simple(rank, dims, null), "H5S.create_simple"));
        }

        public static void selectHyperslab(H5DataSpaceId spaceId, SelectOperator op, long[] start, long[] count)
        {
            Native.Start();
            int rank = Rank(spaceId);
            if (start.Length != rank || count.Length != rank)
                throw new ArgumentException("H5S.selectHyperslab: the space has rank " + rank);
            Native.Check(Native.H5Sselect_hyperslab(spaceId.Id, (int)op, start, null, count, null), "H5S.selectHyperslab");
        }

        private static int Rank(H5DataSpaceId spaceId)
        {
            return (int)Native.Check(Native.H5Sget_simple_extent_ndims(spaceId.Id), "H5Sget_simple_extent_ndims");
        }
    }

    public static class H5T
    {
        public enum H5Type { STD_U16LE }

        /// <summary>The value of the library's global H5T_..._g, which H5open sets.</summary>
        internal static long Predefined(H5Type type)
        {
            Native.Start();
            string symbol = "H5T_" + type + "_g";
            IntPtr library = Native.dlopen(Native.Library, 2);   // RTLD_NOW
            if (library == IntPtr.Zero)
                throw new H5Exception("cannot load " + Native.Library);
            try
            {
                IntPtr address = Native.dlsym(library, symbol);
                if (address == IntPtr.Zero)
                    throw new H5Exception(Native.Library + " has no " + symbol);
                return Marshal.ReadInt64(address);
            }
            finally
            {
                Native.dlclose(library);
            }
        }
    }

    public static class H5P
    {
        public enum Template { DEFAULT }
    }

    internal static class Native
    {
        internal const string Library = "libhdf5_serial.so.103";

        [ThreadStatic]
        private static bool started;

        /// <summary>Initialises the library and turns off its error printing on this thread.</summary>
        internal static void Start()
        {
            if (started)
                return;
            Check(H5open(), "H5open");
            Check(H5Eset_auto2(0, IntPtr.Zero, IntPtr.Zero), "H5Eset_auto2");   // 0: H5E_DEFAULT
            started = true;
        }

        internal static long Check(long result, string what)
        {
            if (result < 0)
                throw new H5Exception(what + " failed");
            return result;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int LinkCallback(long group, IntPtr name, IntPtr info, IntPtr data);

        // hsize_t arrays are passed as long[] (the same 64 bits).
        [DllImport(Library)] internal static extern int H5open();
        [DllImport(Library)] internal static extern int H5Eset_auto2(long stack, IntPtr func, IntPtr data);
        [DllImport(Library)] internal static extern long H5Fopen(string name, uint flags, long fapl);
        [DllImport(Library)] internal static extern int H5Fclose(long file);
        [DllImport(Library)] internal static extern int H5Fis_hdf5(string name);
        [DllImport(Library)] internal static extern long H5Gopen2(long loc, string name, long gapl);
        [DllImport(Library)] internal static extern int H5Gclose(long group);
        [DllImport(Library)] internal static extern int H5Literate(long group, int index, int order, ref ulong position, LinkCallback op, IntPtr data);
        [DllImport(Library)] internal static extern long H5Dopen2(long loc, string name, long dapl);
        [DllImport(Library)] internal static extern int H5Dclose(long dataset);
        [DllImport(Library)] internal static extern long H5Dget_space(long dataset);
        [DllImport(Library)] internal static extern long H5Dget_type(long dataset);
        [DllImport(Library)] internal static extern int H5Dread(long dataset, long memType, long memSpace, long fileSpace, long xfer, IntPtr buffer);
        [DllImport(Library)] internal static extern UIntPtr H5Tget_size(long type);
        [DllImport(Library)] internal static extern int H5Sclose(long space);
        [DllImport(Library)] internal static extern int H5Sget_simple_extent_ndims(long space);
        [DllImport(Library)] internal static extern long H5Sget_simple_extent_npoints(long space);
        [DllImport(Library)] internal static extern int H5Sget_simple_extent_dims(long space, [Out] long[] dims, [Out] long[] maxdims);
        [DllImport(Library)] internal static extern int H5Sget_select_bounds(long space, [Out] long[] start, [Out] long[] end);
        [DllImport(Library)] internal static extern long H5Screate_simple(int rank, long[] dims, long[] maxdims);
        [DllImport(Library)] internal static extern int H5Sselect_hyperslab(long space, int op, long[] start, long[] stride, long[] count, long[] block);

        [DllImport("libdl.so.2")] internal static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")] internal static extern IntPtr dlsym(IntPtr handle, string name);
        [DllImport("libdl.so.2")] internal static extern int dlclose(IntPtr handle);
    }
}

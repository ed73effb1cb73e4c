// Plain stand-in for the core types of a map library that no package registry serves. It draws
// nothing: opening a layer only opens and closes the files that the layer reads.
namespace ThinkGeo.MapSuite.Core {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Net;

    public enum GeographyUnit { DecimalDegree }

    public enum BuildIndexMode { DoNotRebuild }

    public enum ApplyUntilZoomLevel { Level20 = 20 }

    public class GeoCollection<T> : Collection<T> {
        /// <summary>
        /// Items added with a key cannot be looked up by that key in this stub, unlike the
        /// library's collection, which has an indexer by key.
        /// </summary>
        private readonly Dictionary<string, T> m_ItemsByKey = new Dictionary<string, T>();

        public void Add(string key, T item) {
            m_ItemsByKey.Add(key, item);
            Add(item);
        }
    }

    public struct GeoColor {
        private readonly uint m_Argb;

        private GeoColor(uint argb) {
            m_Argb = argb;
        }

        public static GeoColor FromArgb(int alpha, GeoColor baseColor) {
            return new GeoColor((uint)alpha << 24 | baseColor.m_Argb & 0xFFFFFF);
        }

        public static class StandardColors {
            public static readonly GeoColor White = new GeoColor(0xFFFFFFFF);
            public static readonly GeoColor Black = new GeoColor(0xFF000000);
        }
    }

    public class AreaStyle {
        public GeoColor FillColor { get; set; }
        public GeoColor OutlineColor { get; set; }
    }

    public static class AreaStyles {
        public static AreaStyle CreateSimpleAreaStyle(GeoColor fillColor, GeoColor outlineColor) {
            return new AreaStyle { FillColor = fillColor, OutlineColor = outlineColor };
        }
    }

    public class ZoomLevel {
        public AreaStyle DefaultAreaStyle { get; set; }
        public ApplyUntilZoomLevel ApplyUntilZoomLevel { get; set; }
    }

    public class ZoomLevelSet {
        public ZoomLevel ZoomLevel01 { get; } = new ZoomLevel();
    }

    public abstract class Layer {
        public abstract void Open();
    }

    public class StreamLoadingEventArgs : EventArgs {
        public string AlternateStreamName { get; set; }
        public Stream AlternateStream { get; set; }
        public FileMode FileMode { get; set; }
        public FileAccess FileAccess { get; set; }
    }

    public class ShapeFileFeatureSource {
        private readonly string m_ShapePathFilename;

        public ShapeFileFeatureSource(string shapePathFilename) {
            m_ShapePathFilename = shapePathFilename;
        }

        public event EventHandler<StreamLoadingEventArgs> StreamLoading;

        public void Open() {
            foreach (string extension in new[] { ".shp", ".shx", ".dbf" }) {
                StreamLoadingEventArgs e = new StreamLoadingEventArgs { AlternateStreamName = Path.ChangeExtension(m_ShapePathFilename, extension), FileMode = FileMode.Open, FileAccess = FileAccess.Read };
                StreamLoading?.Invoke(this, e);
                (e.AlternateStream ?? File.Open(e.AlternateStreamName, e.FileMode, e.FileAccess)).Dispose();
            }
        }
    }

    public class ShapeFileFeatureLayer : Layer {
        public ShapeFileFeatureLayer(string shapePathFilename) {
            FeatureSource = new ShapeFileFeatureSource(shapePathFilename);
        }

        public ZoomLevelSet ZoomLevelSet { get; } = new ZoomLevelSet();
        public ShapeFileFeatureSource FeatureSource { get; }

        // Writes the bounding box of each record of the shapefile, in record order.
        public static void BuildIndexFile(string shapePathFilename, string indexPathFilename, BuildIndexMode buildIndexMode) {
            if (buildIndexMode == BuildIndexMode.DoNotRebuild && File.Exists(indexPathFilename)) {
                return;
            }
            using (BinaryReader shape = new BinaryReader(File.OpenRead(shapePathFilename)))
            using (BinaryWriter index = new BinaryWriter(File.Create(indexPathFilename))) {
                shape.BaseStream.Position = 100;
                while (shape.BaseStream.Position < shape.BaseStream.Length) {
                    shape.ReadInt32();
                    // The content length is big-endian and counted in 16-bit words; the bounding
                    // box follows the 4-byte shape type.
                    byte[] content = shape.ReadBytes(IPAddress.NetworkToHostOrder(shape.ReadInt32()) * 2);
                    index.Write(content, 4, 32);
                }
            }
        }

        public override void Open() {
            FeatureSource.Open();
        }
    }

    public class GdalRasterLayer : Layer {
        private readonly string m_ImagePathFilename;

        public GdalRasterLayer(string imagePathFilename) {
            m_ImagePathFilename = imagePathFilename;
        }

        public override void Open() {
            // This stub only opens and closes the image file, while the library's layer reads the
            // raster through GDAL.
            File.OpenRead(m_ImagePathFilename).Dispose();
        }
    }

    public class Proj4Projection {
        public string InternalProjectionParametersString { get; set; }
        public string ExternalProjectionParametersString { get; set; }

        public static string GetEpsgParametersString(int srid) {
            return "+init=epsg:" + srid;
        }

        // Web map coordinates are the spherical Mercator of EPSG 3857.
        public static string GetGoogleMapParametersString() {
            return GetEpsgParametersString(3857);
        }
    }
}

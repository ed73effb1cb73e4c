/*
 * Fills the map when it loads: a countries shapefile layer in decimal degrees, then a GDAL raster
 * image, then a refresh. Shapefile files are opened through a stream hook that looks up each
 * requested file by name inside the relative data folder. A projection between EPSG 4326 and the
 * Google map parameters is kept in a field.
 */
namespace ScaleBarTest {
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ThinkGeo.MapSuite.Core;
    using ThinkGeo.MapSuite.WpfDesktopEdition;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// Built in m_Map_Loaded, so it is null until the map has loaded.
        /// </summary>
        private Proj4Projection m_Proj4Projection;

        public MainWindow() {
            InitializeComponent();
        }

        private Layer LoadShapefile() {
            m_Map.MapUnit = GeographyUnit.DecimalDegree;

            m_Map.Background = new SolidColorBrush(Colors.DarkBlue);

            //Build index file if needed
            ShapeFileFeatureLayer.BuildIndexFile(@"../../data/Countries02.shp", @"../../data/Countries02.idx", BuildIndexMode.DoNotRebuild);
            ShapeFileFeatureLayer layer = new ShapeFileFeatureLayer(@"../../data/Countries02.shp");

            // Styling level 01 and applying it until Level20 covers levels 1 to 20; alpha 150 of
            // 255 leaves the white fill partly see-through.
            layer.ZoomLevelSet.ZoomLevel01.DefaultAreaStyle = AreaStyles.CreateSimpleAreaStyle(GeoColor.FromArgb(150, GeoColor.StandardColors.White), GeoColor.StandardColors.Black);
            layer.ZoomLevelSet.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;

            ((ShapeFileFeatureSource)layer.FeatureSource).StreamLoading += ShapeFileBase_StreamLoading;

            LayerOverlay staticOverlay = new LayerOverlay();
            staticOverlay.DrawingQuality = DrawingQuality.HighSpeed;
            staticOverlay.TileType = TileType.SingleTile;

            staticOverlay.Layers.Add("CountriesLayer", layer);
            m_Map.Overlays.Add("StaticOverlay", staticOverlay);
            return layer;

        }

        private void ShapeFileBase_StreamLoading(object sender, StreamLoadingEventArgs e) {
            // Only the file name is kept, so a request for C:\x\Countries02.dbf opens
            // ..\..\data\Countries02.dbf with the requested mode and access.
            string shapefileName = Path.GetFileName(e.AlternateStreamName);
            e.AlternateStream = new FileStream(@"..\..\data\" + shapefileName, e.FileMode, e.FileAccess);
        }    

        private void m_Map_Loaded(object sender, RoutedEventArgs e) {
            // Also sets the map unit and background, and adds the countries overlay before the
            // raster overlay.
            LoadShapefile();
            
            LayerOverlay raster = new LayerOverlay();
            GdalRasterLayer layer = new GdalRasterLayer(@"../../data/ResultImage.jpg");
            raster.Layers.Add(layer);
            m_Map.Overlays.Add(raster);

            m_Proj4Projection = new Proj4Projection();
            m_Proj4Projection.InternalProjectionParametersString = Proj4Projection.GetEpsgParametersString(4326);
            m_Proj4Projection.ExternalProjectionParametersString = Proj4Projection.GetGoogleMapParametersString();
            // Redraws once all overlays are in place.
            m_Map.Refresh();
        }
    }
}

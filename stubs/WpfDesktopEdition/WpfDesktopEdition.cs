// Plain stand-in for the map control of a map library that no package registry serves. It draws
// nothing: Refresh only opens each layer, overlay by overlay in the order they were added.
namespace ThinkGeo.MapSuite.WpfDesktopEdition {
    using System.Windows.Controls;
    using ThinkGeo.MapSuite.Core;

    public enum DrawingQuality { HighSpeed }

    public enum TileType { SingleTile }

    public class LayerOverlay {
        public GeoCollection<Layer> Layers { get; } = new GeoCollection<Layer>();
        public DrawingQuality DrawingQuality { get; set; }
        public TileType TileType { get; set; }
    }

    public class WpfMap : Control {
        public GeographyUnit MapUnit { get; set; }
        public GeoCollection<LayerOverlay> Overlays { get; } = new GeoCollection<LayerOverlay>();

        public void Refresh() {
            foreach (LayerOverlay overlay in Overlays) {
                foreach (Layer layer in overlay.Layers) {
                    layer.Open();
                }
            }
        }
    }
}

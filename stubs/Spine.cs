// Stand-in for the Spine runtime types that src/Spine/AttachmentLoader.cs names; no registry
// serves that runtime and nothing calls these, so they are empty.
namespace Spine
{
	public class Skin { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class BoundingBoxAttachment { }
	public class PathAttachment { }
}

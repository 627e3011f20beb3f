/*
 * Spine factory interface for region, mesh, bounding-box and path attachments of a skin, plus the
 * attachment kind enum.
 */
using System;

namespace Spine {
	public interface AttachmentLoader {
		RegionAttachment NewRegionAttachment (Skin skin, String name, String path);
		MeshAttachment NewMeshAttachment (Skin skin, String name, String path);
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);
		PathAttachment NewPathAttachment (Skin skin, String name);
	}

	public enum AttachmentType {
		Region,
		Boundingbox,
		Mesh,
		Linkedmesh,
		Path,
	}
}

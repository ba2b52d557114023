/*
 * One row in a save list. Path stores a file and shows its name, load uploads the file's contents,
 * reloads game data and closes the list, and remove deletes the file and the row.
 */
using Controllers;
using proto.model;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Save from save list.
	/// </summary>
	public class SaveUIController : DependentBehaviour
    {
		private string path;
		
		public Text Text;
		
		public void load()
		{
			// The file holds an int32 version, then two blocks, each an int32 length followed by
			// that many bytes.
			System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(path)));
            int version = reader.ReadInt32();
            int sizeL = reader.ReadInt32();
			byte[] dataL = reader.ReadBytes(sizeL);
			int sizeG = reader.ReadInt32();
			byte[] dataG = reader.ReadBytes(sizeG);

            new UploadSaveRequest().run(PSaveT.Create(version, dataL, dataG));
			GameDataController.loadGameData(true);

			// Closes the enclosing saves list once the load has been started.
			GetComponentInParent<SavesUIController>().hide();
		}
		
		public void remove()
		{
			System.IO.File.Delete(path);
			Destroy(gameObject);
		}

		[Dependency]
		public GameDataController GameDataController
		{
			private get;
			set;
		}
		
		public string Path
		{
			set
			{
				path = value;
				Text.text = System.IO.Path.GetFileName(path);
			}
		}
	}
}

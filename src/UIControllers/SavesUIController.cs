/*
 * Shows save files from a "saves" folder under Unity's persistent data path as rows cloned from a
 * prototype, and writes new save files there. save starts a GetSaveRequest, and handleSaveResponse
 * writes the returned data to a file named by timestamp and then rebuilds the list.
 */
using System;
using System.IO;
using proto.model;
using UnityEngine;
using Controllers;
using IoC;
using Utils;

namespace UIControllers
{
	public class SavesUIController : DependentBehaviour
    {
	    private string savesBasePath;

	    [SerializeField]
	    public RectTransform SavesContainer;
		[SerializeField]
		public SaveUIController SavePrototype;

	    protected override void Awake()
	    {
            base.Awake();
            // Registers this instance with IoCContainer so other code can resolve it.
            IoCContainer.RegisterInstance(this);
	        (transform as RectTransform).anchoredPosition = Vector2.zero;

	        savesBasePath = Path.Combine(Application.persistentDataPath, "saves");
            hide();
	    }

	    private void refresh()
	    {
			// Old rows are cleared first, so repeated refreshes do not duplicate entries; with no
			// folder the list stays empty.
			SavesContainer.removeAllChilds<SaveUIController>();
	        if (!Directory.Exists(savesBasePath)) return;
            var savesPaths = Directory.GetFiles(savesBasePath);

	        for (var index = 0; index < savesPaths.Length; index++)
	        {
	            var path = savesPaths[index];

	            var saveUiController = Instantiate(SavePrototype);
                saveUiController.Path = path;
	            // Passing false keeps the prototype's local layout instead of its world position.
	            saveUiController.transform.SetParent(SavesContainer, false);
	        }
	    }

	    public void display()
	    {
	        gameObject.SetActive(true);
            refresh();
	    }

        public void hide()
	    {
	        gameObject.SetActive(false);
	    }

        public void save()
	    {
	        new GetSaveRequest().run();
	    }

        public void handleSaveResponse(PSaveT save)
        {
	        using (var input = new MemoryStream())
	        {
	            BinaryWriter w = new BinaryWriter(input);
	            w.Write(save.st_length);
	            // Each array is preceded by its Length so it can be read back.
	            w.Write(save.st_user.Length);
                w.Write(save.st_user);
	            w.Write(save.st_um.Length);
                w.Write(save.st_um);

	            if (!Directory.Exists(savesBasePath))
	            {
	                Directory.CreateDirectory(savesBasePath);
	            }

	            // Hyphens replace colons in the time, since Windows file names cannot contain
	            // colons.
	            File.WriteAllBytes(Path.Combine(savesBasePath, DateTime.Now.ToString("dd.MM.yyyy HH-mm-ss")), input.ToArray());

	            refresh();
	        }
	    }
	}
}

/*
 * Teaser button that slides in from the side of the screen once its text and image have been
 * downloaded. Awake stores the on-screen x, computes an off-screen x 400 units to the right and
 * starts hidden. setTeaser fetches an XML file and reads the label, label color and image address
 * for the system language, falling back to "en". loadTeaserImage then builds the sprite. show
 * moves the button in only after that load succeeded. Otherwise it requests a load and lets
 * loadTeaserImage show it later. A press hides the button and opens the app list in Main.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Collections;

public class MoreAppsButton : MonoBehaviour, IPointerDownHandler
{
    private string teaserName = "cyraliaSports";


    /// <summary>
    /// Set to the latest instance in Awake so other code can reach the button statically.
    /// </summary>
    public static MoreAppsButton instance;

    public Main main;
    public RectTransform rectTrans;
    public Text label;
    public Image teaserImage;

    public float outXPos;
    public float xPos;

    public bool isInit;
    public bool showAfterLoading;


    private XmlDocument xmlData;
    private string labelText;
    private string imageURL;
    private string colorString;
    private string teaserNodeName;



    void Awake()
    {
        instance = this;
        // If the anchored x is 120, the button shows at 120 and hides at 520.
        xPos = instance.rectTrans.anchoredPosition.x;
        outXPos = instance.xPos + 400;
        move(instance.outXPos);

        if (!isInit)
            loadData();
    }
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        openURL();
    }

    public void loadData()
    {
        if (Utils.checkInternetConnection())
            StartCoroutine(setTeaser());
    }

    IEnumerator setTeaser()
    {
        string url = "http://www.promo.example/appPromotion/moreAppTeaserData.xml";
        WWW www = new WWW(url);
        yield return www;


        // On a download error nothing is set and isInit stays false, so a later show tries again.
        if (string.IsNullOrEmpty(www.error))
        {
            xmlData = new XmlDocument();
            // With no resolver, no external resources are fetched while parsing.
            xmlData.XmlResolver = null;
            xmlData.LoadXml(www.text);

            //read teaser node name
            foreach (XmlAttribute node in xmlData.ChildNodes[0].SelectSingleNode(teaserName).Attributes)
            {
                if (node.Name == "teaserName")
                    teaserNodeName = node.InnerText;
            }

            //read node language
            string lan = LanguageConverter.convertLan(Application.systemLanguage.ToString().ToLower());

            XmlNode lanNode = xmlData.ChildNodes[0].SelectSingleNode(teaserNodeName).SelectSingleNode(lan);

            // No node for the system language means the English text is used.
            if (lanNode == null)
                lan = "en";

            //read image url & label color 
            foreach (XmlAttribute node in xmlData.ChildNodes[0].SelectSingleNode(teaserNodeName).Attributes)
            {
                if (node.Name == "image")
                    imageURL = node.InnerText;

                if (node.Name == "labelColor")
                    colorString = node.InnerText;
            }

            labelText = xmlData.ChildNodes[0].SelectSingleNode(teaserNodeName).SelectSingleNode(lan).InnerText;
          
            label.color = Utils.HexToColor(colorString);
            label.text = labelText;


            StartCoroutine(loadTeaserImage());
        }

    }

    IEnumerator loadTeaserImage()
    {
        WWW www = new WWW(imageURL);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D newTex = www.texture;
            Rect rec = new Rect(0, 0, newTex.width, newTex.height);
            // The sprite covers the whole texture, with its pivot at the bottom-left and 100
            // pixels per unit.
            teaserImage.sprite = Sprite.Create(newTex, rec, new Vector2(0, 0), 100);
            isInit = true;
            if(showAfterLoading)
                show();
        }
    }

    public void openURL()
    {
        hide();
        main.openMoreApps();
    }

    public void show()
    {
        print(isInit);
        if (isInit)
        {
            move(xPos);
        }
        else
        {
            // Without a connection the request is dropped and the button stays hidden.
            if (Utils.checkInternetConnection())
            {
                showAfterLoading = true;
                loadData();
            }
              
        }
          
    }

    public void hide()
    {
        move(outXPos);
    }

    public void move(float x)
    {
        rectTrans.anchoredPosition = new Vector2(x, rectTrans.anchoredPosition.y);
    }
}

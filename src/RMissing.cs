/*
 * Runs one level of a missing-letters word game: a line of a text asset gives the word to solve
 * and a second displayed word, one to three letters after the first are blanked, and eight tiles
 * offer those letters plus random decoys. Start loads the saved level, builds the slot row and the
 * tiles, then focuses the first blank. Taps in Update fill the focused blank or clear a tapped
 * one, and NextStep moves focus along fillLst until CheckFinish compares the letters. A countdown
 * ends the level at zero, while a win or a spent stored answer saves the next level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class RMissing : MonoBehaviour
{
    public GameObject canvas;
    public TextAsset texAsset;
    public GameObject wbgGO;
    public GameObject focusBgGO;
    public GameObject panelGO;
    public Text txtGOResult;
    public GameObject panelGS;
    public Text txtGSResult;
    public GameObject panelFalseAlert;
    public Text txtLevel;
    public Text txtTime;
    public Text txtModel;
    public Text txtHelpAns;
    public Button answerBtn;
    public GameObject searchLetterPrefab;
    public GameObject letterBg;
    public GameObject letterBgFocus;
    public GameObject letterBgOpt;
    public GameObject panelGuide;

    /// <summary>
    /// The one highlight marking the slot being filled; FocusOn destroys the old one before
    /// creating another, so at most one exists.
    /// </summary>
    private GameObject focusInst;

    int currScore = 0 ;
    int currLevel = 0;
    /// <summary>
    /// The saved level index wraps to 0 on reaching this, so the text asset needs at least this
    /// many lines.
    /// </summary>
    int MAX_LEVEL = 595;
    int MAX_TIME = 120;
    int timeInSecs = 120;

    /// <summary>
    /// World-space centres of the word slots, left to right; GenPos fills it and InstWord and
    /// FocusOn read it.
    /// </summary>
    List<Vector2> posLst = new List<Vector2>();
    int NUM_DIV = 9;
    /// <summary>
    /// Slot sprite width in screen pixels, set by GenPos to 99% of a cell so neighbouring slots
    /// keep a small gap.
    /// </summary>
    float designWidth = 1;

    /// <summary>
    /// Distance in design pixels of the word row below the top of a 750x1334 layout; Start sets it
    /// to 300 before GenPos reads it.
    /// </summary>
    float top = 250.0f;
    float designW = 750;
    float designH = 1334;

    List<GameObject> instLst = new List<GameObject> ();
    string modelWord;
    string searchWord;
    /// <summary>
    /// Pool for decoy letters: GenLetters removes the hidden letters and each decoy it picks, so
    /// decoys never repeat each other or match a hidden letter.
    /// </summary>
    List<string> alphaBetLetters = new List<string>
    {
        "a",
        "b",
        "c",
        "d",
        "e",
        "f",
        "g",
        "h",
        "i",
        "j",
        "k",
        "l",
        "m",
        "n",
        "o",
        "p",
        "q",
        "r",
        "s",
        "t",
        "u",
        "v",
        "w",
        "x",
        "y",
        "z"
    };
    /// <summary>
    /// Untouched copy of the alphabet, used only as a lookup by GetLetterIndex.
    /// </summary>
    List<string> alphaBet = new List<string>
    {
        "a",
        "b",
        "c",
        "d",
        "e",
        "f",
        "g",
        "h",
        "i",
        "j",
        "k",
        "l",
        "m",
        "n",
        "o",
        "p",
        "q",
        "r",
        "s",
        "t",
        "u",
        "v",
        "w",
        "x",
        "y",
        "z"
    };
    /// <summary>
    /// One entry per blank, in ascending slot order, holding its slot index, the letter entered and
    /// whether it is filled; entries are changed in place through the list indexer, which the
    /// language allows only because FillIndex is a class.
    /// </summary>
    List<FillIndex> fillLst = new List<FillIndex>();
    bool touchAllowed = true;
    /// <summary>
    /// Set once the level is won, answered or timed out, so the timer cannot also start a game over
    /// and the answer button does nothing more.
    /// </summary>
    bool gameEnded = false;
    /// <summary>
    /// Slot index of the blank being filled, or -1 once all blanks are filled; it starts at 1
    /// because the first letter is always shown.
    /// </summary>
    int currentIndex = 1;

    string RMISSING_CURR_LEVEL = "RMISSING_CURR_LEVEL";
    string RMISSING_CURR_SCORE = "RMISSING_CURR_SCORE";
    string RMISSING_NUM_SHOW_ADS = "RMISSING_NUM_SHOW_ADS";

    void Awake()
    {
        Application.targetFrameRate = 60;
        // Half the screen height over 100 makes one world unit equal 100 screen pixels, so
        // pixel-based layout converts directly to world positions.
        Camera.main.orthographicSize = Screen.height / 100f / 2f;
    }

    // Start is called before the first frame update
    void Start()
    {
        // On the first play the guide is shown, and both taps and the timer wait for
        // GotItBtnClick.
        if( Common.GetVal(Common.FIRST_PLAY) == 0 ){
            Common.SetVal(Common.FIRST_PLAY , 1 );
            panelGuide.SetActive(true);
            touchAllowed = false;
        } else {
            StartCoroutine(CountDown(1f));
        }

        currLevel = Common.GetVal(RMISSING_CURR_LEVEL);
        currScore = Common.GetVal(RMISSING_CURR_SCORE);

        if( currLevel == MAX_LEVEL ){
            currLevel = 0;
        }

        string currLine = ReadAllLines(texAsset, currLevel );
        // Each line holds the word to solve and the displayed word joined by '-', e.g.
        // "planet-earth" gives searchWord "planet" and modelWord "earth".
        string[] currLineArr = currLine.Split('-');

        modelWord = currLineArr[1];
        searchWord = currLineArr[0];
        
        UpdateText( txtModel, modelWord.ToUpper() );
        UpdateText( txtLevel, ( currLevel + 1 ).ToString() );
        UpdateText( txtTime , MAX_TIME.ToString() );

        top = 300.0f;

        int currAns = Common.GetAnsVal(Common.RMISSING_NUM_ANS);
        if( currAns == 0 ){
            answerBtn.interactable = false;
        }
        UpdateText( txtHelpAns , "ANSWER(" + currAns.ToString() + ")");

        // Order matters: InstWord and FocusOn need posLst and designWidth from GenPos, and
        // GenLetters fills fillLst before any tap uses it.
        posLst = GenPos(searchWord.Length);
        instLst = InstWord( searchWord );
        List<string> nextLst = GenLetters( searchWord );
        InstOptLetter( nextLst );
        FocusOn( currentIndex );

        Ads.instance.RequestInterstitial();
    }

    /// <summary>
    /// Returns the position of a single lower-case letter in alphaBet, or -1 when nothing matches.
    /// </summary>
    int GetLetterIndex( string _letter){
        int _index = -1;

        for( int i = 0 ; i < alphaBet.Count ; i++ )
        {
            if( string.Compare( alphaBet[i] , _letter ) == 0 ){
                _index = i;
                break;
            }
        }

        return _index;
    }

    IEnumerator CountDown( float waitTime ){
        // Ticks once per waitTime; at zero a game over starts only if the level has not already
        // ended, so after a win the timer simply runs out.
        while( timeInSecs > 0){
            yield return new WaitForSeconds( waitTime );
            timeInSecs -- ;
            UpdateText( txtTime , timeInSecs.ToString() );

            if( timeInSecs == 0 && !gameEnded ){
                touchAllowed = false;
                gameEnded = true;

                StartCoroutine( GameOver( 0.5f ) );
            }
        }
    }

    void UpdateText( Text txt , string s ){
        txt.text = s;
    }

    /// <summary>
    /// Moves the highlight to slot _index, drawn at sorting order 100, above the slot sprites (20)
    /// and their letters (21).
    /// </summary>
    void FocusOn( int _index ){
        if( focusInst != null ){
            Destroy( focusInst );
        } 
        focusInst = InstGO( letterBgFocus , posLst[ _index ] , designWidth , 1.0f , 100 );
    }

    /// <summary>
    /// Blanks are slots 1 to maxIndex-1: words of up to 4 letters hide one, 5 or 6 letters hide
    /// two, 7 or more hide three; e.g. "planet" gives 3 and hides slots 1 and 2.
    /// </summary>
    int GetMaxIndex( string s ){
        int maxIndex = 2;

        if( s.Length <= 4 ){
            maxIndex = 2;
        } else if( s.Length <= 6 ){
            maxIndex = 3;
        } else if( s.Length >= 7 ){
            maxIndex = 4;
        }

        return maxIndex;
    }

    /// <summary>
    /// Builds the tile letters: the hidden letters in slot order, each also added to fillLst, then
    /// random decoys up to eight in all, then six random swaps (eight times 0.75) to mix them. It
    /// appends to fillLst and drains the pool, so it runs once per level.
    /// </summary>
    List<string> GenLetters( string s ){
        List<string> _lst = new List<string>();

        int stIndex = 1;
        
        int maxIndex = GetMaxIndex( s );

        for( int i = stIndex ; i < maxIndex ; i++ ){
            _lst.Add( s[i].ToString().ToLower() );
            fillLst.Add( new FillIndex(i , string.Empty , false ));
        }

        for( int i= 0; i < _lst.Count ; i++){
            alphaBetLetters.Remove( _lst[ i ] );
        }

        // Eight tiles match InstOptLetter's two rows of four; e.g. two hidden letters leave six
        // decoys.
        int lastOpt = ( 8 - _lst.Count );
        for( int i = 0 ; i < lastOpt ; i++ ){
            int nextRdLetter = UnityEngine.Random.Range( 0 , alphaBetLetters.Count );
            _lst.Add( alphaBetLetters[ nextRdLetter ] );
            alphaBetLetters.RemoveAt( nextRdLetter );
        }

        for( int i = 0 ; i < _lst.Count * 0.75f ; i++ ){
            int firstRnd = RndAnInt( 0 , _lst.Count );
            int secondRnd = RndAnInt( 0 , _lst.Count );
            string temp = _lst[ firstRnd ];
            _lst[ firstRnd ] = _lst[ secondRnd ];
            _lst[ secondRnd ] = temp;
        }

        return _lst;
    }

    int RndAnInt( int min , int max ){
        return UnityEngine.Random.Range( min,max );
    }

    /// <summary>
    /// The usable width is 98% of the screen split evenly across the letters, with each cell capped
    /// at 110 design pixels scaled to the screen width, and the row is centred horizontally.
    /// </summary>
    List<Vector2> GenPos( int length ){

        List<Vector2> _posLst = new List<Vector2>();

        float sideRatio = 0.02f;
        float sidePx = sideRatio * Screen.width;

        float cellWidth = Screen.width * ( 1 - ( 1 * sideRatio ) ) / length;

        float scaleRF = Screen.width / designW;
        float maxBoxWidth = 110 * scaleRF;

        if( cellWidth > maxBoxWidth ){
            cellWidth = maxBoxWidth;
        }
        
        designWidth = ( cellWidth ) * 0.99f;

        float spanX = ( Screen.width * ( 1 - ( 1 * sideRatio ) ) - length * cellWidth ) / 2f;
        // The design offset is scaled by the canvas height, then half a cell is subtracted so top
        // marks the slots' upper edge.
        float py = Screen.height - ( top * ( canvas.GetComponent<RectTransform>().rect.height / designH ) ) - cellWidth / 2f;

        // E.g. a 750-pixel screen and five letters: cells of 147 are capped to 110, spanX is 92.5
        // and sidePx 15, so firstPx starts at 45 and centres fall at 155, 265 … 595, around 375.
        float firstPx = spanX - cellWidth / 2f + sidePx / 2;

        for( int i = 0 ; i < length ; i ++ ){
            firstPx += cellWidth;
            Vector2 pos = Camera.main.ScreenToWorldPoint( new Vector2( firstPx , py ) );
            _posLst.Add( pos );
        }

        return _posLst;
    }

    /// <summary>
    /// The first letter and every letter from maxIndex on are shown in upper case; blanks stay
    /// empty and are named by slot index so Update can tell taps on them apart.
    /// </summary>
    List<GameObject> InstWord( string currWord ){

        List<string> indexLst = new List<string>();

        int stIndex = 1;

        int maxIndex = GetMaxIndex( currWord );

        List<GameObject> _instLst = new List<GameObject>();

        for( int i = 0 ; i < currWord.Length ; i ++ ){

            GameObject _inst = InstGO( searchLetterPrefab , posLst[ i ] , designWidth , 1.0f , 20 );

            if( i < stIndex ){
                _inst.GetComponentInChildren<TextMeshPro>().text = currWord[i].ToString().ToUpper();
            } else if( i >= maxIndex ){
                _inst.GetComponentInChildren<TextMeshPro>().text = currWord[i].ToString().ToUpper();
            } else {
                _inst.GetComponentInChildren<TextMeshPro>().text = string.Empty;
                // Update treats the names "1", "2" and "3" as blanks, which GetMaxIndex's limit of
                // three blanks keeps in range.
                _inst.gameObject.name = i.ToString();
            }

            _inst.GetComponentInChildren<TextMeshPro>().sortingOrder = 21;

            _instLst.Add( _inst );
        }

        return _instLst;
    }

    /// <summary>
    /// Lays out two centred rows of four cells, each a seventh of the screen wide, starting at 35%
    /// of the screen height, and names every tile after its upper-case letter, which Update reads
    /// on a tap.
    /// </summary>
    void InstOptLetter( List<string> ls){

        float BoxWidth = ( Screen.width ) / 7f;
        float spanX = ( Screen.width - BoxWidth * 4 ) / 2f;
        float py = Screen.height * 0.35f;

        List<Vector2> _posLst = new List<Vector2>();
        int numLine = 2;
        int numRow = 4;

        for( int j = 0 ; j < numLine ; j++ ){
            // E.g. a 700-pixel screen: BoxWidth 100 and spanX 150, so the centres fall at 200,
            // 300, 400 and 500.
            float firstPx = spanX - BoxWidth / 2f;
            for( int i = 0 ; i < numRow ; i ++ ){
                firstPx += BoxWidth;
                Vector2 pos = Camera.main.ScreenToWorldPoint( new Vector2( firstPx , py ) );
                _posLst.Add( pos );
            }

            py -= BoxWidth;
        }

        for( int i = 0 ; i < _posLst.Count ; i ++ ){

            GameObject _inst = InstGO(letterBgOpt , _posLst[i] , BoxWidth , 0.92f ,  20);
            _inst.name = ls[ i ].ToUpper();

            int letterIndex = GetLetterIndex( ls[i] );
            if( letterIndex > -1){
                _inst.GetComponentInChildren<TextMeshPro>().text = ls[ i ].ToUpper();
            }

            _inst.GetComponentInChildren<TextMeshPro>().sortingOrder = 21;
        }

        
    }

    /// <summary>
    /// Scales each axis on its own so the sprite rect, in pixels, is stretched to designWidth times
    /// scaleR; the parameter hides the field of the same name.
    /// </summary>
    GameObject InstGO( GameObject _go , Vector2 pos , float designWidth , float scaleR , int zOrder ){
        GameObject _inst = Instantiate(_go, pos, Quaternion.identity);
        float currScaleW = designWidth * scaleR / _inst.GetComponent<SpriteRenderer>().sprite.rect.width;
        float currScaleH = designWidth * scaleR / _inst.GetComponent<SpriteRenderer>().sprite.rect.height;
        _inst.transform.localScale = new Vector2( currScaleW , currScaleH );
        _inst.GetComponent<SpriteRenderer>().sortingOrder = zOrder;
        return _inst;
    }

    /// <summary>
    /// Like InstGO, but applies the height-based factor to both axes, keeping the sprite's
    /// proportions.
    /// </summary>
    GameObject InstGO_Diff( GameObject _go , Vector2 pos , float designWidth , float scaleR, int zOrder ){
        GameObject _inst = Instantiate(_go, pos, Quaternion.identity);
        float currScaleW = designWidth * scaleR / ( _inst.GetComponent<SpriteRenderer>().sprite.rect.width );
        float currScaleH = designWidth * scaleR / ( _inst.GetComponent<SpriteRenderer>().sprite.rect.height );
        _inst.transform.localScale = new Vector2( currScaleH , currScaleH );
        _inst.GetComponent<SpriteRenderer>().sortingOrder = zOrder;
        return _inst;
    }

    /// <summary>
    /// Returns line pos with carriage returns removed, so files with Windows line endings still
    /// give clean words.
    /// </summary>
    string ReadAllLines( TextAsset textFile, int pos ){
        string[] lines = textFile.text.Split('\n');

        for (int i = 0; i < lines.Length; i++)
        {
            lines [i] = lines [i].Replace ("\n", string.Empty).Replace ("\r", string.Empty);
        }

        return lines[pos];
    }

    // Update is called once per frame
    void Update()
    {
        // A tap is handled only while touchAllowed and only on a 2D collider with a one-character
        // name, i.e. a blank slot or a letter tile.
        if( Input.GetMouseButtonDown (0) && touchAllowed) {
            Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            RaycastHit2D hit = Physics2D.Raycast( Camera.main.ScreenToWorldPoint( mousePos ), Vector2.zero );
            if (hit){
                string currName = hit.transform.gameObject.name;
                if( currName.Length == 1 ){
                    // Tapping a blank makes it current and clears it after a short delay, even if
                    // it was already filled.
                    if( currName == "1" || currName == "2" || currName == "3" ){
                        touchAllowed = false;
                        currentIndex = int.Parse( currName);

                        StartCoroutine( ResetLetter(0.1f , currentIndex ) );
                    } else if( currentIndex != -1 ){
                        SetLetter( currentIndex , currName );
                        StartCoroutine( NextStep(0.15f) );
                    }
                }
            }
        }
    }

    IEnumerator ResetLetter( float waitTime , int _currentIndex ){

        yield return new WaitForSeconds( waitTime );

        FocusOn( _currentIndex );
        
        // If no entry matches the slot, index stays 0 and the first entry is cleared.
        int index = 0;
        for( int i = 0 ; i < fillLst.Count ; i++ )
        {
            if( fillLst[ i ].index == _currentIndex ){
                index = i;
                break;
            }
        }

        fillLst[ index ].letterStr = string.Empty;
        fillLst[ index ].state = false;

        instLst[ _currentIndex ].GetComponentInChildren<TextMeshPro>().text = string.Empty;
        touchAllowed = true;
    }

    /// <summary>
    /// Writes the tile letter into the current slot and its fillLst entry and blocks taps until
    /// NextStep runs.
    /// </summary>
    void SetLetter(int _currentIndex , string _name ){
        int index = 0;
        for( int i = 0 ; i < fillLst.Count ; i++ )
        {
            if( fillLst[ i ].index == _currentIndex ){
                index = i;
                break;
            }
        }

        fillLst[ index ].letterStr = _name;
        fillLst[ index ].state = true;

        Debug.Log( _name );

        instLst[ _currentIndex ].GetComponentInChildren<TextMeshPro>().text = _name;

        touchAllowed = false;
    }

    GameObject LetterInst( string _letter , int index ){
        int LetterIndex = GetLetterIndex( _letter );

        return null;
    }

    /// <summary>
    /// After the delay, focuses the first unfilled blank in slot order; when none is left, the
    /// entered letters are checked.
    /// </summary>
    IEnumerator NextStep( float waitTime ){
        yield return new WaitForSeconds( waitTime );
        currentIndex = FindNextIndex();
        if( currentIndex == -1 ){
            CheckFinish();
        } else {
            touchAllowed = true;
            FocusOn( currentIndex );
        }
    }

    /// <summary>
    /// Returns the slot index of the first unfilled entry, or -1 when all are filled or the list is
    /// empty.
    /// </summary>
    int FindNextIndex(){
        
        int result = -1;

        for( int i = 0 ; i < fillLst.Count ; i++ ){
            if( !fillLst[ i ].state ){
                result = fillLst[ i ].index;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Joins the entered letters in slot order and compares them with the word's hidden letters,
    /// e.g. "la" for "planet". A match ends the level; a mismatch shows a short alert and leaves no
    /// slot focused.
    /// </summary>
    void CheckFinish(){
        
        if( focusInst != null ){
            Destroy( focusInst );
        } 

        string userStr = string.Empty;

        for( int i = 0 ; i < fillLst.Count ; i++ ){
            userStr += fillLst[ i ].letterStr;
        }

        string correctStr = string.Empty;
        int maxIndex = GetMaxIndex( searchWord );
        for( int i = 1 ; i < maxIndex ; i++ ){
            correctStr += searchWord[ i ];
        }

        // Tile letters are upper case while the word from the file may not be, so both sides are
        // upper-cased.
        if( userStr.ToUpper() == correctStr.ToUpper() ){
            Debug.Log( "True" );

            touchAllowed = false;
            gameEnded = true;

            StartCoroutine( NextLevel(0.7f) );
        } else {
            Debug.Log( "False" );

            StartCoroutine( FalseMess(0.15f) );
        }
    }

    /// <summary>
    /// Shows the wrong-answer alert; FalseMessEnd hides it 0.6 seconds later and allows taps again.
    /// </summary>
    IEnumerator FalseMess( float waitTime ){

        yield return new WaitForSeconds( waitTime );

        panelFalseAlert.SetActive(true);

        StartCoroutine( FalseMessEnd( 0.6f ) )  ;

    }

    IEnumerator FalseMessEnd( float waitTime ){
        yield return new WaitForSeconds( waitTime );

        touchAllowed = true;
        panelFalseAlert.SetActive(false);
    
    }
    /// <summary>
    /// Empties every blank and its entry, then focuses the first blank (slot 1) and allows taps.
    /// </summary>
    public void ClearBtnClick(){
        for( int i = 0 ; i < fillLst.Count ; i++ ){
            fillLst[ i ].letterStr = string.Empty;
            fillLst[ i ].state = false;
        }

        for( int i = 1 ; i < GetMaxIndex(searchWord) ; i++ ){
            instLst[ i ].GetComponentInChildren<TextMeshPro>().text = string.Empty;
        }

        currentIndex = FindNextIndex();
        FocusOn( currentIndex );
        touchAllowed = true;
    }

    /// <summary>
    /// Saves the next level index before showing the success panel, so the Next button's reload of
    /// GameScene starts the following level.
    /// </summary>
    IEnumerator NextLevel( float waitTime ){

        yield return new WaitForSeconds( waitTime );

        Common.SetVal( RMISSING_CURR_LEVEL , currLevel + 1 );
        Common.SetVal( RMISSING_CURR_SCORE , currScore );

        UpdateText( txtGSResult , searchWord.ToUpper() + " vs. " + modelWord.ToUpper() );

        panelGS.SetActive( true );

        StartCoroutine( ShowAds( 0.15f ) );
    }

    /// <summary>
    /// Hides the solved word on the panel and saves nothing, so Retry reloads the same level.
    /// </summary>
    IEnumerator GameOver( float waitTime ){
        yield return new WaitForSeconds( waitTime );

        Debug.Log("Game Over !!!");
        UpdateText( txtGOResult , "??? vs. " + modelWord.ToUpper() );
        panelGO.SetActive( true );

        StartCoroutine( ShowAds( 0.15f ) );
    }

    public void HomeBtnClick(){
        AudioClick();
        Common.Home();
    }

    public void RateBtnClick(){
        AudioClick();
        Common.Rate();
    }

    public void RetryBtnClick(){
        AudioClick();
        SceneManager.LoadScene("GameScene");
    }

    void AudioClick()
    {
        AudioPlay.instance.PlayClick();
    }

    public void MoreAnsBtnClick(){
        AudioClick();
        SceneManager.LoadScene("WatchAds");
    }

    public void NextBtnClick(){
        AudioClick();
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// Spends one stored answer to pass the level at once; it does nothing with none left or once
    /// the level has ended.
    /// </summary>
    public void AnswerBtnClick(){
        AudioClick();

        int currAns = Common.GetAnsVal(Common.RMISSING_NUM_ANS);
        if( currAns > 0 && !gameEnded ){
            currAns -- ;
            Common.SetVal( Common.RMISSING_NUM_ANS , currAns );
            UpdateText( txtHelpAns , "ANSWER(" + currAns.ToString() + ")");

            touchAllowed = false;
            gameEnded = true;

            StartCoroutine( NextLevel(0.5f) );
        }

        
    }

    /// <summary>
    /// A saved counter makes every second result panel show an interstitial: 0 becomes 1 with no
    /// ad, while 1 shows the ad and resets to 0.
    /// </summary>
    IEnumerator ShowAds( float waitTime ){
        yield return new WaitForSeconds( waitTime );

        int num_show_ads = Common.GetVal( RMISSING_NUM_SHOW_ADS );
        
        if( num_show_ads == 1 ){
            Ads.instance.ShowInterstitial();
            Common.SetVal( RMISSING_NUM_SHOW_ADS , 0 );
        } else {
            Common.SetVal( RMISSING_NUM_SHOW_ADS , num_show_ads + 1);
        }
    }

    /// <summary>
    /// Closes the first-play guide, then starts the timer and allows taps.
    /// </summary>
    public void GotItBtnClick(){
        AudioClick();

        panelGuide.SetActive(false);
        StartCoroutine(CountDown(1f));
        touchAllowed = true;
    }
}

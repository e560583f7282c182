/*
 * Fills a profile window with fixed text for one of forty recruitable characters, five classes of
 * eight, and lights that character's portrait. Each public detail method writes six labels,
 * activates entry N-1 of its class's image array, and opens the window through DetailWindowOn.
 * DetailWindowOFF hides the window and every portrait in all five arrays. The methods take no
 * parameters and share nothing beyond the serialized labels and arrays.
 */
using UnityEngine;

public class Detail : MonoBehaviour {

    /// <summary>
    /// Every detail method overwrites all six labels, and nothing clears them on close, so the last
    /// profile's text stays until the next one is shown.
    /// </summary>
    [SerializeField]
    private UILabel Name;
    [SerializeField]
    private UILabel Academic;
    [SerializeField]
    private UILabel Sex;
    [SerializeField]
    private UILabel Age;
    [SerializeField]
    private UILabel Job;
    [SerializeField]
    private UILabel Introduce;
    /// <summary>
    /// Root of the profile panel, shown by DetailWindowOn and hidden by DetailWindowOFF.
    /// </summary>
    [SerializeField]
    private GameObject Window;

    /// <summary>
    /// The detail methods index these arrays from 0 to 7, so each needs eight entries. The letters
    /// match the K, S, A, W and D method prefixes.
    /// </summary>
    [SerializeField]
    GameObject[] KIMG;
    [SerializeField]
    GameObject[] SIMG;
    [SerializeField]
    GameObject[] AIMG;
    [SerializeField]
    GameObject[] WIMG;
    [SerializeField]
    GameObject[] DIMG;

    /// <summary>
    /// Private, so the window opens only through the detail methods.
    /// </summary>
    private void DetailWindowOn()
    {
        Window.SetActive(true);
    }

    /// <summary>
    /// Turns off every portrait of every class, so it works without knowing which profile was open.
    /// </summary>
    public void DetailWindowOFF()
    {
        Window.SetActive(false);

        for (int i = 0; i < KIMG.Length; i++)
        {
            KIMG[i].SetActive(false);
        }

        for (int i = 0; i < SIMG.Length; i++)
        {
            SIMG[i].SetActive(false);
        }

        for (int i = 0; i < AIMG.Length; i++)
        {
            AIMG[i].SetActive(false);
        }
        for (int i = 0; i < WIMG.Length; i++)
        {
            WIMG[i].SetActive(false);
        }
        for (int i = 0; i < DIMG.Length; i++)
        {
            DIMG[i].SetActive(false);
        }
    }

    /// <summary>
    /// Writes the labels before lighting the image and window, the reverse of the other methods.
    /// All steps run in one frame, so nothing is drawn in between.
    /// </summary>
    public void Kdetail_1()
    {
        //이름
        Name.text = "가렘";
        //학력
        Academic.text = "대졸";
        //성별
        Sex.text = "남";
        //나이
        Age.text = "31세";
        //전직
        Job.text = "대리운전";
        //소개
        Introduce.text = "최근 둘째가 테어나, 생활비가 만만치않아서\n야간 대리운전 기사를 하고있다.\n운전기사가 아닌, 나도 멋진 칼을든 기사가 되고싶다!";
        KIMG[0].SetActive(true);
        DetailWindowOn();
    }

  /// <summary>
  /// Lights KIMG[1]. An image lit by an earlier call stays active, since only DetailWindowOFF turns
  /// portraits off.
  /// </summary>
  public void Kdetail_2()
  {
      DetailWindowOn();
      KIMG[1].SetActive(true);
      //이름
      Name.text = "우르디";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "인형탈알바";
      //소개
      Introduce.text = "인형탈 알바 전문 직원이다.\n최근 폭염으로인해 알바중 졸도를 해버렸다.\n이렇게 졸도하느니, 멋진 용사가 되겠어!";
  }
  /// <summary>
  /// Lights KIMG[2]. The \n in the intro splits it into two label lines.
  /// </summary>
  public void Kdetail_3()
  {
      DetailWindowOn();
      KIMG[2].SetActive(true);
      //이름
      Name.text = "올라프";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "택배기사";
      //소개
      Introduce.text = "택배배달 한건에 얼마 남지도 않는데, 갑의 횡포가 너무한다.\n기사의 연봉을 보고 주저없이 바로지원했다.";
  }
  /// <summary>
  /// Lights KIMG[3]. The age label reads 31, the same for all eight knight profiles.
  /// </summary>
  public void Kdetail_4()
  {
      DetailWindowOn();
      KIMG[3].SetActive(true);
      //이름
      Name.text = "트린다";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "졸업생";
      //소개
      Introduce.text = "학교를졸업하고나니 어느덧 20대 후반이다.\n친구들은 대기업을 가기위해 스펙을 쌓고있지만\n난 실전에서 기술을 배우겠어!";
  }
  /// <summary>
  /// Lights KIMG[4]. The intro's second line starts with a space, which is kept as written.
  /// </summary>
  public void Kdetail_5()
  {
      DetailWindowOn();
      KIMG[4].SetActive(true);
      //이름
      Name.text = "마스터리";
      //학력
      Academic.text = "유학파";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "치킨집사장";
      //소개
      Introduce.text = "치킨집 사장님! 우리가게가 생기자마자\n 반경 1kM내에 치킨집이 10곳이 생겼다.\n더 이상 닭을 튀겨서는 노후를 준비 할 수 없다!";
  }
  /// <summary>
  /// Lights KIMG[5]. The education label shows a still-enrolled status instead of a degree.
  /// </summary>
  public void Kdetail_6()
  {
      DetailWindowOn();
      KIMG[5].SetActive(true);
      //이름
      Name.text = "다리우스";
      //학력
      Academic.text = "대학교재학중";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "휴학생";
      //소개
      Introduce.text = "복학준비중!하지만 대학교 학비는 집값이 되어있다.\n등록금을 벌기위해서 최강의 기사가 되기로 결심한다!";
  }
  /// <summary>
  /// Lights KIMG[6], the former football player profile, with three intro lines.
  /// </summary>
  public void Kdetail_7()
  {
      DetailWindowOn();
      KIMG[6].SetActive(true);
      //이름
      Name.text = "헤카림";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "축구선수";
      //소개
      Introduce.text = "언론에 주목받는 유망주였으나,\n무릎부상으로인해 다른 직업을 찾게되었다.\n다시 도전해 보는거야!\t";
  }
  /// <summary>
  /// Lights KIMG[7], the last knight slot, so KIMG must hold eight entries. The intro is one line.
  /// </summary>
  public void Kdetail_8()
  {
      DetailWindowOn();
      KIMG[7].SetActive(true);
      //이름
      Name.text = "레넥톤";
      //학력
      Academic.text = "유학파";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "성우";
      //소개
      Introduce.text = "목소리 하나만으로 그냥 합격되었다.";
  }

  /// <summary>
  /// Lights SIMG[0], the first profile of the second class. Unlike the knights, ages vary here;
  /// this one is 36.
  /// </summary>
  public void Sdetail_1()
  {
      DetailWindowOn();
      SIMG[0].SetActive(true);
      //이름
      Name.text = "쉠";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "36세";
      //전직
      Job.text = "경호원";
      //소개
      Introduce.text = "대통령경호원을 했었지만,\n최근인사평가에서 퇴직처리가 되었다.\n내나이가어때서?";
  }
  /// <summary>
  /// Lights SIMG[1]: age 29, former late-night delivery rider, three intro lines.
  /// </summary>
  public void Sdetail_2()
  {
      DetailWindowOn();
      SIMG[1].SetActive(true);
      //이름
      Name.text = "사코";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "29세";
      //전직
      Job.text = "배달부";
      //소개
      Introduce.text = "야식배달 전문 직원이다.\n모든 음식을 초스피드로 배달하는 그는 최고의 라이더이다!\n하지만,오토바이없는 그는 굼벵이다...";
  }
  /// <summary>
  /// Lights SIMG[2]: age 32, former loan-company employee, with quoted speech kept inside the
  /// string.
  /// </summary>
  public void Sdetail_3()
  {
      DetailWindowOn();
      SIMG[2].SetActive(true);
      //이름
      Name.text = "아쓰오";
      //학력
      Academic.text = "유학파";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "32세";
      //전직
      Job.text = "대부업체";
      //소개
      Introduce.text = "'살려는 드릴께' 빌린돈을 제때제때 갚아야지!\n피도눈물도 없는 대부업체직원이다.\n서울시 '중구'쪽에 살고있다.";
  }
  /// <summary>
  /// Lights SIMG[3]: age 34, graduate-school education, former violent-crimes detective.
  /// </summary>
  public void Sdetail_4()
  {
      DetailWindowOn();
      SIMG[3].SetActive(true);
      //이름
      Name.text = "케닌";
      //학력
      Academic.text = "대학원졸업";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "34세";
      //전직
      Job.text = "강력계형사";
      //소개
      Introduce.text = "각종 강력범죄는 내가 소탕한다!\n내가 죄짓고 살지말라고 그랬지?\n아트박스 사장이랑 친분이 있다.";
  }
  /// <summary>
  /// Lights SIMG[4]: age 28, studied abroad, former errand-service worker.
  /// </summary>
  public void Sdetail_5()
  {
      DetailWindowOn();
      SIMG[4].SetActive(true);
      //이름
      Name.text = "렌가";
      //학력
      Academic.text = "유학파";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "28세";
      //전직
      Job.text = "심부름센터직원";
      //소개
      Introduce.text = "심부름요? 우리가 전문이지요~!\n심부름센터직원! 조용하게 알아보겠습니다.\n언제든지 불러만 주세요.";
  }
  /// <summary>
  /// Lights SIMG[5]: age 31, former national track athlete, three intro lines.
  /// </summary>
  public void Sdetail_6()
  {
      DetailWindowOn();
      SIMG[5].SetActive(true);
      //이름
      Name.text = "록턴";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "육상선수";
      //소개
      Introduce.text = "전 육상 국가대표이다.\n엄청나게 빠르지만그는 단거리 선수이다.\n빠르지만, 금방지친다…";
  }
  /// <summary>
  /// Lights SIMG[6]: age 32. The job label repeats the bodyguard job shown by Sdetail_1.
  /// </summary>
  public void Sdetail_7()
  {
      DetailWindowOn();
      SIMG[6].SetActive(true);
      //이름
      Name.text = "제드";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "32세";
      //전직
      Job.text = "경호원";
      //소개
      Introduce.text = "본인이 창업하기위해서 큰돈이 필요하다.\n던전사냥을 통해서 창업을 꿈꾸고있다.\n칼을 잘 다루기때문에 암살자로 지원했다.";
  }
  /// <summary>
  /// Lights SIMG[7], the last slot of this class: age 31, two intro lines.
  /// </summary>
  public void Sdetail_8()
  {
      DetailWindowOn();
      SIMG[7].SetActive(true);
      //이름
      Name.text = "탈론";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "용산컴퓨터판매";
      //소개
      Introduce.text = "자신의 매장고객에게 암살을 당할지경이다.\n더 이상 이렇게 살수는 없다!";
  }

  /// <summary>
  /// Lights AIMG[0], the first of a class whose eight profiles are all female: age 24, former
  /// secretary.
  /// </summary>
  public void Adetail_1()
  {
      DetailWindowOn();
      AIMG[0].SetActive(true);
      //이름
      Name.text = "애시";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "24세";
      //전직
      Job.text = "비서";
      //소개
      Introduce.text = "꼼꼼한 그녀는 모든일을 완벽하게 처리한다.\n 하지만, 말이 통하지않는다.\n그녀의 고향은 우크라이나….";
  }
  /// <summary>
  /// Lights AIMG[1]: age 21. The education label holds an on-leave student status, and the former
  /// job is convenience-store part-timer.
  /// </summary>
  public void Adetail_2()
  {
      DetailWindowOn();
      AIMG[1].SetActive(true);
      //이름
      Name.text = "카이틀린";
      //학력
      Academic.text = "휴학생";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "21세";
      //전직
      Job.text = "편의점알바생";
      //소개
      Introduce.text = "편의점 사장님이 시급을 올릴생각을 안한다.\n잘먹고 잘살아라! 이 악덕업주야!\n궁수월급을 듣고 깜짝놀라 지원하게 되었다.";
  }
  /// <summary>
  /// Lights AIMG[2]: age 28, former announcer, two intro lines.
  /// </summary>
  public void Adetail_3()
  {
      DetailWindowOn();
      AIMG[2].SetActive(true);
      //이름
      Name.text = "트리스타나";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "28세";
      //전직
      Job.text = "아나운서";
      //소개
      Introduce.text = "최근 기상캐스터를 하다가\n사장님에게 스카우트가 되었다.";
  }
  /// <summary>
  /// Lights AIMG[3]: age 26, former flight attendant, three intro lines.
  /// </summary>
  public void Adetail_4()
  {
      DetailWindowOn();
      AIMG[3].SetActive(true);
      //이름
      Name.text = "징크스";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "26세";
      //전직
      Job.text = "스튜어디스";
      //소개
      Introduce.text = "세상에서 땅콩을 가장 싫어한다.\n갑의 횡포가 너무심해서 최근 퇴직하였으며\n길거리 캐스팅이 되었다.";
  }
  /// <summary>
  /// Lights AIMG[4]: age 22. The job label states no previous job.
  /// </summary>
  public void Adetail_5()
  {
      DetailWindowOn();
      AIMG[4].SetActive(true);
      //이름
      Name.text = "퀴인";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "22세";
      //전직
      Job.text = "무직";
      //소개
      Introduce.text = "사장님 친구'딸' 이다.\n초특급 낙하산이다.\n개념무, 경제관념무!";
  }
  /// <summary>
  /// Lights AIMG[5]: age 32, former archery athlete.
  /// </summary>
  public void Adetail_6()
  {
      DetailWindowOn();
      AIMG[5].SetActive(true);
      //이름
      Name.text = "미스포츈";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "32세";
      //전직
      Job.text = "양궁선수";
      //소개
      Introduce.text = "활쏘는게 세상에서 제일 쉬웠어요.\n쏘기만 하면 백발백중!";
  }
  /// <summary>
  /// Lights AIMG[6]: age 27, former yoga instructor, one intro line.
  /// </summary>
  public void Adetail_7()
  {
      DetailWindowOn();
      AIMG[6].SetActive(true);
      //이름
      Name.text = "시비르";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "27세";
      //전직
      Job.text = "요가강사";
      //소개
      Introduce.text = "활을 발로도 쏠정도로 엄청난 유연성을 가지고있다.";
  }
  /// <summary>
  /// Lights AIMG[7], the last slot of this class: age 32, former large-company employee.
  /// </summary>
  public void Adetail_8()
  {
      DetailWindowOn();
      AIMG[7].SetActive(true);
      //이름
      Name.text = "베인";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "32세";
      //전직
      Job.text = "대기업직원";
      //소개
      Introduce.text = "회사정치에 더 이상 다닐수가없다.\n자연을 벗삼아 새로운 삶을 찾아 떠난다!";
  }

  /// <summary>
  /// Lights WIMG[0], the first of an all-male class: age 62, the oldest of all forty, former
  /// apartment security guard.
  /// </summary>
  public void Wdetail_1()
  {
      DetailWindowOn();
      WIMG[0].SetActive(true);
      //이름
      Name.text = "질리연";
      //학력
      Academic.text = "중졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "62세";
      //전직
      Job.text = "경비원";
      //소개
      Introduce.text = "아파트 경비원으로 지내다가 퇴직처리가 되었다. \n그 까이꺼 대충대충 하다가 짤렸다.";
  }
  /// <summary>
  /// Lights WIMG[1]: age 34, former civil-service exam candidate, two intro lines.
  /// </summary>
  public void Wdetail_2()
  {
      DetailWindowOn();
      WIMG[1].SetActive(true);
      //이름
      Name.text = "긴드라";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "34세";
      //전직
      Job.text = "공무원준비생";
      //소개
      Introduce.text = "노량진에서 고시원 생활 어느덧 4년차\n연애못해본지도 4년차, 손에서 불이 나올것 같다.";
  }
  /// <summary>
  /// Lights WIMG[2]: age 31, former zookeeper, three intro lines.
  /// </summary>
  public void Wdetail_3()
  {
      DetailWindowOn();
      WIMG[2].SetActive(true);
      //이름
      Name.text = "라이스";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "동물사육사";
      //소개
      Introduce.text = "악어 이빨닦어 주다가 손목이 날라갈뻔했다.\n직접적인 공격은 무서워서 장거리 공격이 가능한\n마법사로 지원했다는 소문이 돌고 있다.";
  }
  /// <summary>
  /// Lights WIMG[3]: age 31, former stage magician, one intro line.
  /// </summary>
  public void Wdetail_4()
  {
      DetailWindowOn();
      WIMG[3].SetActive(true);
      //이름
      Name.text = "스웨인";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "31세";
      //전직
      Job.text = "마술사";
      //소개
      Introduce.text = "마술사를 뽑는지 알고 잘못 지원했다.";
  }
  /// <summary>
  /// Lights WIMG[4]: age 52, former insurance planner.
  /// </summary>
  public void Wdetail_5()
  {
      DetailWindowOn();
      WIMG[4].SetActive(true);
      //이름
      Name.text = "카셔스";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "52세";
      //전직
      Job.text = "보험설계사";
      //소개
      Introduce.text = "친구, 지인, 친척, 까지 모두 보험들면서 \n회사에 충성했더니 정리해고 되었다.\n사실 모두 나이롱 환자였다...";
  }
  /// <summary>
  /// Lights WIMG[5]: age 29, former gas-station worker, two intro lines.
  /// </summary>
  public void Wdetail_6()
  {
      DetailWindowOn();
      WIMG[5].SetActive(true);
      //이름
      Name.text = "빅토르";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "29세";
      //전직
      Job.text = "주유소직원";
      //소개
      Introduce.text = "셀프주유소가 많이생겨서 주유소 알바일도 예전같지가 않다.\n사실 휘발유차량에 경유를 넣어서 최근 주유소에서 쫓겨났다.";
  }
  /// <summary>
  /// Lights WIMG[6]: former clinic director. The age string carries a tab after "45세", and the
  /// one-line intro has no \n.
  /// </summary>
  public void Wdetail_7()
  {
      DetailWindowOn();
      WIMG[6].SetActive(true);
      //이름
      Name.text = "카사딘";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "45세\t";
      //전직
      Job.text = "성형외과원장";
      //소개
      Introduce.text = "그를 만난사람은 Crtl + C, Ctrl + V 이다.그는 진정한 마법사이다.";
  }
  /// <summary>
  /// Lights WIMG[7], the last slot of this class: age 32, former real-estate agent.
  /// </summary>
  public void Wdetail_8()
  {
      DetailWindowOn();
      WIMG[7].SetActive(true);
      //이름
      Name.text = "모데카이저";
      //학력
      Academic.text = "고졸";
      //성별
      Sex.text = "남";
      //나이
      Age.text = "32세";
      //전직
      Job.text = "부동산중개업";
      //소개
      Introduce.text = "마술을 입으로 쓴다. 그에 말 한마디면 떨어진 \n집값도 다시올라간다는 소문이 있다.";
  }

  /// <summary>
  /// Lights DIMG[0], the first of an all-female class: age 24. The job label ends with a space.
  /// </summary>
  public void Ddetail_1()
  {
      DetailWindowOn();
      DIMG[0].SetActive(true);
      //이름
      Name.text = "카르미";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "24세";
      //전직
      Job.text = "유치원 ";
      //소개
      Introduce.text = "아이들에게 천사같은 선생님이다.\n하지만, 집에서는 악마같은 딸이다.";
  }
  /// <summary>
  /// Lights DIMG[1]: age 26, studied abroad, former fashion designer, one intro line.
  /// </summary>
  public void Ddetail_2()
  {
      DetailWindowOn();
      DIMG[1].SetActive(true);
      //이름
      Name.text = "잔냐";
      //학력
      Academic.text = "유학파";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "26세";
      //전직
      Job.text = "패션디자이너 ";
      //소개
      Introduce.text = "힐러의 복장이 예쁘다는 소문을 듣고 지원했다.";
  }
  /// <summary>
  /// Lights DIMG[2]: age 39, the oldest in this class, former call-center worker.
  /// </summary>
  public void Ddetail_3()
  {
      DetailWindowOn();
      DIMG[2].SetActive(true);
      //이름
      Name.text = "럭스";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "39세";
      //전직
      Job.text = "콜센터 직원 ";
      //소개
      Introduce.text = "고객에게 욕을 하다가 회사에서 해고되었다!\n힐러를 지원한 이유는 욕을 하기 위해서다\n그래야지 용사들이 긴장해서 일을 잘할수 있단다…(?)";
  }
  /// <summary>
  /// Lights DIMG[3]: age 33, former full-time homemaker, two intro lines.
  /// </summary>
  public void Ddetail_4()
  {
      DetailWindowOn();
      DIMG[3].SetActive(true);
      //이름
      Name.text = "소냐";
      //학력
      Academic.text = "유학파";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "33세";
      //전직
      Job.text = "전업주부";
      //소개
      Introduce.text = "남편없는 시간에 주부도박단에 가입했다가 빛이 생겨버렸다.\n빛청산을 위해서 힐러에 도전한다.";
  }
  /// <summary>
  /// Lights DIMG[4]: age 27, former nursing assistant, three intro lines.
  /// </summary>
  public void Ddetail_5()
  {
      DetailWindowOn();
      DIMG[4].SetActive(true);
      //이름
      Name.text = "소라카";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "27세";
      //전직
      Job.text = "간호조무사";
      //소개
      Introduce.text = "여러분의 아픈곳을 치유 해드립니다.\n주사 한대 맞을래요?\n사실 그녀는 혈관을 찾지못한다…";
  }
  /// <summary>
  /// Lights DIMG[5]: age 24, aspiring comedian, two intro lines.
  /// </summary>
  public void Ddetail_6()
  {
      DetailWindowOn();
      DIMG[5].SetActive(true);
      //이름
      Name.text = "모르가나";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "24세";
      //전직
      Job.text = "개그맨 지망생";
      //소개
      Introduce.text = "개그맨 지망생인 그녀는 모든 사람들에게 웃음을 주고 싶어 한다.\n하지만 전혀 웃기지 않는다.";
  }
  /// <summary>
  /// Lights DIMG[6]: age 26, former video editor.
  /// </summary>
  public void Ddetail_7()
  {
      DetailWindowOn();
      DIMG[6].SetActive(true);
      //이름
      Name.text = "자이라";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "26세";
      //전직
      Job.text = "영상편집";
      //소개
      Introduce.text = "너무많은 야근에 지쳐있다.\n칼퇴할수있다는 소문을 듣고 지원하게되었다.";
  }
  /// <summary>
  /// Lights DIMG[7], the last of all forty slots: age 25, former model. The intro ends with a tab.
  /// </summary>
  public void Ddetail_8()
  {
      DetailWindowOn();
      DIMG[7].SetActive(true);
      //이름
      Name.text = "룰루";
      //학력
      Academic.text = "대졸";
      //성별
      Sex.text = "여";
      //나이
      Age.text = "25세";
      //전직
      Job.text = "모델";
      //소개
      Introduce.text = "모델일을 하였으나 최근 폭식으로 살이많이쪘다.\n던전일을 통해 예전의 몸매를 찾고싶어한다.\t";
  }
}

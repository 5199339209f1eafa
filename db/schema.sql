-- =====================================================================================
-- Classic car classifieds: MariaDB schema (stand-in for the original SQL Server database)
-- Load into a fresh database:   mariadb classic < db/schema.sql   (then db/seed.sql)
-- Server runs with lower_case_table_names=1, so names are case-insensitive.
--
-- Conventions
--   * Integer ids are AUTO_INCREMENT primary keys named as the code names them.
--   * Column names are the C# parameter / page names (intMemberId, vcUsername, ...).
--   * SqlDbType.Bit columns are TINYINT(1) (MySqlConnector reads them as bool, so the
--     pages' (bool)dr["bFeatured"] casts work); Money/SmallMoney are DECIMAL(18,2);
--     VarChar(n) -> VARCHAR(n); VarChar(>=2000)/Text/NText -> TEXT.
--   * Status columns: intStatus 1 = active for lookups; ads: 1 = posted/unpaid,
--     2 = active, 3 = deleted, 4 = sold (what the pages test for).
--
-- Tables and the data classes that use them
--   tblAdmin ................. clsAdmin (AdminLogin, AdminInsert/Update/Delete, GetAdminList/Details, AdminForgotPassword)
--   tblMember ................ clsMember (MemberInsert, DealerInsertFromAdmin, MemberLogin, GetMemberDetails, ...),
--                              clsAdmin (AdminMembersSearch*), clsGeneral (ForgotPassword),
--                              clsClubCategory (GetMembersWithSimilarIntrests, GetALLMembersForClub), clsMemberExpiryDate
--   tblMemberLog ............. clsMember (MemberLogInsert)
--   tblMemberBilling ......... clsMember (MemberBillingInsert, GetMemberBillingDetails, GetMemberProfileId*, MemberLastPaymentUpdate)
--   tblPlan .................. clsMember (dealer/membership plans: intPlanType 0 member, 1-4 dealer, 5 trial)
--   tblCountry, tblState ..... clsGeneral (CountrySelectAll, StateGet); joined by most "details" procedures (CName, vcStateName)
--   tblAdTitle ............... clsAdTitle (ads AND dealer inventory vehicles: AdTitle*, Vehicle*, Search*, GetMy*),
--                              clsMember (GetAdsStatusForDealer, GetAllMembersWithAds), clsBusinessCategory (GetInventoryImages),
--                              clsAdmin (ReportGoogleBase); Session["Search"] alias A/a
--   tblAdPhoto ............... clsAdTitle (AdPhoto*, VehiclePhoto* -- intVehicle = intAdTitle)
--   tblAdPayment ............. clsAdTitle (AdTitlePaymentUpdate billing/transaction rows)
--   tblAdPlan ................ clsAdTitle (GetAllAdPlans, AdPlanPriceDetails, AdPlanPriceUpdate)
--   tblAdHit ................. clsAdTitle (AdHitInsert, AdStatistics, GetAdHitReport)
--   tblGarage ................ clsAdTitle (AddToMyGarage, GetMyGarage, GarageDelete, DisplayCommunity), clsMember (Get*GarageDetails)
--   tblSavedSearch ........... clsAdTitle (SavedSearch*, GetSavedSearches, GetSavedSearchDeatils, GetSavedSearchEmail, SearchAlert, SearchDelete)
--   tblMake .................. clsAdmin (Make*), clsMake (MakeSelectAll), clsModel, clsCommunity; Session["Search"] alias B/b
--   tblModel ................. clsAdmin (Model*), clsModel (ModelGet, MakeModelsGet, PresentModelsByMake); alias C/c
--   tblCategory .............. clsCategory; Session["Search"] alias e (e.vcCategory, e.intType)
--   tblPartType .............. clsCategory (CategoryPartTypesGet, PresentPartTypeOfCategory)
--   tblHVT ................... clsAdmin (HVTInsert, AdminHVTManagement*), clsMake (GetAllIV*, GetMaxEvalDate),
--                              clsMember (GetHVTMonths, GetMonthsForHVT, MyInventoryEvalDetails, GetHVTDetails text); _getdata.aspx
--   tblHVTPorfolio ........... clsMember (HVTPorfolioInsert/Delete, GetValuationPortfolio, GetVPHVTMonths)
--   tblHVTHit ................ clsMember (HVTHitInsert), clsAdTitle (GetHVTHitReport)
--   tblHVTSubscribers ........ clsMember (HvtSubScribersInsert, GetMemberHVTSubsciberDetails), clsMemberExpiryDate (UpdateExpDate),
--                              clsAdTitle (GetHVTExpire)
--   tblRefferal .............. clsAdTitle (RefferalInsert, RefferalCodeInsert, RefferalCouponInsert, GetMembersOrAdWith*),
--                              clsMember (MemberRefferalAmount, RefferalPayOut, GetAllMembersWithRefferal),
--                              clsClubCategory (GetClubsWithRefferalCode, GetMembersWithRefferalCode), clsAdmin (AdminMembersSearchWithRefferal)
--   tblPayoutDate ............ clsAdmin (GetPayoutDate, InsertUpdatePayoutDate)
--   tblCouponCode ............ clsMember (CouponCodeInsert, GetCouponDetails, GetAllCoupon*, CouponDelete)
--   tblMembersMessages ....... clsMember (MembersMessagesInsert, GetMyMessages, GetMessageCount/Details, MessageDelete)
--   tblFriends ............... clsClubCategory (FriendsInsert), clsMember (FriendDelete, GetMembersFriendsList), clsCommunity (Get*FriendsList)
--   tblCommunity ............. clsCommunity (MemberCommunityInsert, CommunitySelect/UpdateByIntMemberId, GetFewCommunityMembersList)
--   tblCommunityMake/Model ... clsCommunity (CommunityMake*/CommunityModel*)
--   tblClub .................. clsClubCategory (SubmitNewClub, ClubUpdateProfile, GetClubDetails, GetCarClubs, Featured, Affiliates ...)
--   tblClubCategory/Make/Model, tblClubMakeModelNotListed ... clsClubCategory (SubmitClub*)
--   tblEvents ................ clsCommunity (EventsInsert, GetEvents, GetEventsDetails)
--   tblForumCategory, tblForumPost, tblForumTopic, tblForumReply ... clsForum
--   tblBusinessCategory ...... clsBusinessCategory
--   tblMemberBusiness ........ clsMemberBusiness, clsBusinessCategory (GetDealers, GetFeaturedDealers, GetMembersBuisnessDetails)
--   tblDealerSite ............ clsWebsite (dealer mini web site)
--   tblBannerAds, tblBannerPages ... clsBannerAds
--   tblTestimonial ........... clsAdmin (Testimonial*)
--   tblBugReport ............. clsGeneral (BugReportInsert), clsAdmin (GetAllBugReports, UpdateBug, DeleteBug)
--   tblContactUs ............. clsGeneral (ContactusInsert, ContactList*, ContactsDeleteByID)
--   tblNewsLetterSignUp ...... clsGeneral (NewsLetterSignUpInsert), clsAdmin (NewsSubscribers)
--   tblNewsletter ............ clsAdmin (GetNewsletter, NewsSelectAll: vcTitle, vcDescription)
--   tblPayflowPro ............ clsPayment (GetPayflowProDetails: vcPartner, vcVendor, vcLogin, vcPassword, vcPfurl)
--   MytblHVTView (view) ...... valuation pivots (historical_valuation, Quick_Valuation_Lookup, Fastest_Apprec_Cars, *_valuation_guide*)
--   ViewtblHVTPorfolio (view)  Saved_Valuation_Portfolio, *_valuation_guide_old (portfolio pivots, column Value)
--
-- Functions added here (T-SQL names used by SQL text built in pages):
--   getdate()              -> NOW()      (events_calendar: " and a.dtEndDate>= getDate()")
--   datename(part, date)   -> month/year/day names for part 'mm'/'month','yy'/'year','dd','dw' ...
--
-- DIALECT NOTES for the procedure writers (the page-built text reaches procedures such as
-- SearchAds / SearchAdsCount / SearchMemberAds / SearchSavedAds (@vcSearch, @vcorderby),
-- GetEvents (@vcWhere), AdStatistics (@vcwhere), GetMembersOrAdWith* (@vcwhere),
-- GetMyMessages (@vcSortOrder), GetSearchedCategories (@vcSearch), GetHVTDetails (@strQuery);
-- run it with PREPARE/EXECUTE after rewriting what MariaDB cannot take as is):
--   * Session["Search"] fragments start with " and ..." (sometimes "and ..." without a
--     leading blank) and may END with " order by a.mPrice" / "order by a.intAdTitle" /
--     " order by intType": split off a trailing ORDER BY before appending more SQL.
--     Aliases: A/a = tblAdTitle, B/b = tblMake, C/c = tblModel, e = tblCategory
--     (GetEvents: a = tblEvents; GetMyMessages sort: A = tblMembersMessages, A.dtDate).
--   * cast(X as int) works in MariaDB 10.11 (CAST AS INT is accepted) -- no rewrite needed.
--     cast(X as varchar) (no length; advanced_search "cast(A.mPrice as varchar)") is a
--     syntax error: rewrite to cast(X as char).  cast(X as Decimal(10,2)) and
--     CAST(dtEdate AS DATETIME) are fine.
--   * getDate() is provided as a stored function (getdate) -- no rewrite needed.
--   * ISNULL: MariaDB's ISNULL takes ONE argument (returns 0/1). The page text does not use
--     it, but procedures translated from T-SQL must use IFNULL(a,b)/COALESCE instead.
--     Likewise LEN -> CHAR_LENGTH, CHARINDEX -> LOCATE, '+' on strings -> CONCAT, TOP n -> LIMIT n,
--     SCOPE_IDENTITY()/@@IDENTITY -> LAST_INSERT_ID(), CONVERT(varchar, d, 101) -> DATE_FORMAT(d,'%m/%d/%Y').
--   * Valuation pivot text (GetHVTDetails @strQuery) is T-SQL that MUST be rewritten:
--       - "'Jan2008' = expr"  (T-SQL column alias)          -> "expr AS `Jan2008`"
--         (as is it is a comparison in MariaDB: no error, wrong result)
--       - "datename(mm, dtEvalDate)+datename(yy, dtEvalDate)" -> CONCAT(MONTHNAME(dtEvalDate), YEAR(dtEvalDate))
--         (mm/yy are bare identifiers, and '+' on strings adds numbers in MariaDB);
--         the datename() function below only helps once the part is quoted: datename('mm', d)
--       - [Good] / [Excellent] / [Fair] / [Per] bracket identifiers -> `Good` ...
--         (or run the text with SET sql_mode='MSSQL', which accepts [x]; note that mode also
--         turns on ANSI_QUOTES and PIPES_AS_CONCAT)
--       - "SELECT top 50 ..." / "Select top 10 * ..." inside a derived table -> LIMIT 50 / LIMIT 10
--       - "CAST(dtEdate AS DATETIME) between '1/1/2008 12:00:00 AM' and '...'" -- the dates are
--         C# DateTime.ToString() (M/d/yyyy h:mm:ss tt): convert with
--         STR_TO_DATE(x, '%c/%e/%Y %r') (or '%c/%e/%Y %l:%i:%s %p') before comparing.
--       - Per division by zero yields NULL in MariaDB (error 8134 in SQL Server) -- fine.
--     GetHVTMonths / GetVPHVTMonths / GetMonthsForHVT must return columns MONTHNAME (full
--     English month name, e.g. 'January' -- pages take Substring(0,3)) and YEAR (4 digits),
--     ordered by date, so that MONTHNAME+YEAR matches datename(mm)+datename(yy).
--     Conditions: the pages quote the condition as a column name: [Excellent] [Good] [Fair]
--     (columns of MytblHVTView); ViewtblHVTPorfolio exposes the chosen one as Value.
--   * traffic_stats passes @vcwhere "dtHitDate >= 'M/1/YYYY' and dtHitDate <= 'M/D/YYYY'"
--     (US dates): rewrite with STR_TO_DATE(x,'%c/%e/%Y').
--   * clsAdmin.HVTInsert passes @dtEvalDate as VarChar(50) = C# DateTime string
--     ('M/d/yyyy h:mm:ss tt'); store it with STR_TO_DATE into tblHVT.dtEvalDate (DATETIME).
--   * Dates in page text are compared as strings in MM/DD/YYYY form in a few places; MariaDB
--     wants 'YYYY-MM-DD'.
--   * _getdata.aspx runs its own text (not a procedure): "select distinct vcMake from tblHVT
--     WHERE vcYear = @vcYear", "... FROM tblMake INNER JOIN tblModel ON tblMake.intMake =
--     tblModel.intMake WHERE vcYear = @vcYear / vcMake = @vcMake": hence tblModel has vcYear,
--     tblMake has no vcYear/vcModel and tblModel has no vcMake (names stay unambiguous).
-- =====================================================================================

SET NAMES utf8mb4;
SET FOREIGN_KEY_CHECKS = 0;

DROP VIEW IF EXISTS ViewtblHVTPorfolio;
DROP VIEW IF EXISTS MytblHVTView;

-- ---------------------------------------------------------------- administration
DROP TABLE IF EXISTS tblAdmin;
CREATE TABLE tblAdmin (
  intAdmin        INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcUsername      VARCHAR(20) NOT NULL,
  vcPassword      VARCHAR(81) NULL,   -- PasswordHash: salt$SHA-256
  vcEmail         VARCHAR(50) NULL,
  intStatus       INT NOT NULL DEFAULT 1,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY ux_tblAdmin_user (vcUsername)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- lookups
DROP TABLE IF EXISTS tblCountry;
CREATE TABLE tblCountry (
  intCountry      INT NOT NULL AUTO_INCREMENT PRIMARY KEY,   -- 233 = USA, 43 = Canada (pages hard-code both)
  CName           VARCHAR(100) NOT NULL,                     -- DataTextField "CName"
  vcCountryCode   VARCHAR(5) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblState;
CREATE TABLE tblState (
  intStateID      INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intCountry      INT NOT NULL,                              -- StateGet(@vccountryname int) = country id
  vcStateName     VARCHAR(50) NOT NULL,                      -- ads/members store the NAME in vcState
  vcStateCode     VARCHAR(5) NULL,
  KEY ix_tblState_country (intCountry)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblPlan;
CREATE TABLE tblPlan (
  intPlanType     INT NOT NULL PRIMARY KEY,                  -- 0 member, 1-4 dealer plans, 5 dealer trial
  vcPlanName      VARCHAR(50) NOT NULL,
  cUserType       VARCHAR(10) NULL,                          -- 'member' / 'dealer'
  mPrice          DECIMAL(18,2) NOT NULL DEFAULT 0,
  intMaxAds       INT NULL,                                  -- NULL = unlimited
  intStatus       INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblAdPlan;
CREATE TABLE tblAdPlan (
  intAdPlan       INT NOT NULL AUTO_INCREMENT PRIMARY KEY,   -- 1 = 24 photos, 2 = 12 photos, 3 = 1 photo
  mPrice          DECIMAL(18,2) NOT NULL DEFAULT 0,          -- GetAllAdPlans: column 1 must be mPrice
  vcName          VARCHAR(50) NULL,                          -- AdPlanPriceDetails reads mPrice, vcName
  intPhotos       INT NULL,
  intDays         INT NULL,
  intStatus       INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblPayflowPro;
CREATE TABLE tblPayflowPro (
  intPayflowId    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcPartner       VARCHAR(50) NULL,
  vcVendor        VARCHAR(50) NULL,
  vcLogin         VARCHAR(50) NULL,
  vcPassword      VARCHAR(50) NULL,
  vcPfurl         VARCHAR(200) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- members
DROP TABLE IF EXISTS tblMember;
CREATE TABLE tblMember (
  intMemberId     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcUsername      VARCHAR(20) NOT NULL,
  vcPassword      VARCHAR(81) NULL,   -- PasswordHash: salt$SHA-256
  vcFirstName     VARCHAR(50) NULL,
  vcLastName      VARCHAR(50) NULL,
  vcEmail         VARCHAR(50) NULL,
  vcStreet1       VARCHAR(50) NULL,
  vcStreet2       VARCHAR(50) NULL,
  vcCity          VARCHAR(50) NULL,
  vcState         VARCHAR(50) NULL,
  vcZip           VARCHAR(20) NULL,
  intCountry      INT NULL,
  cUserType       VARCHAR(10) NULL,                          -- 'member' / 'dealer' (Char(10) in the calls: trim)
  intPlanType     INT NULL DEFAULT 0,                        -- @intPlantype / @intPlanType; see tblPlan
  vcProfileId     VARCHAR(50) NULL,                          -- recurring billing profile id (GetMemberProfileId)
  dtLastPayment   DATETIME NULL,                             -- MemberLastPaymentUpdate; shown as planDate
  dtExpDate       DATETIME NULL,                             -- plan/access expiry (admin exp-date pages)
  intRefMemberId  INT NULL,                                  -- member who referred this one (refid)
  intRefClubId    INT NULL,                                  -- club whose referral code was used (refClubId)
  vcCouponCode    VARCHAR(20) NULL,
  bProfile        TINYINT(1) NULL DEFAULT 0,
  intStatus       INT NOT NULL DEFAULT 1,                    -- 1 active, 0/3 disabled/deleted (MemberDelete @intStatus)
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,   -- sign-up date (GetMemberSignUpReport)
  dtModified      DATETIME NULL,
  dtLastLogin     DATETIME NULL,
  KEY ix_tblMember_user (vcUsername),
  KEY ix_tblMember_email (vcEmail)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblMemberLog;
CREATE TABLE tblMemberLog (
  intLogId        INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MemberID        INT NULL,
  LoginTime       DATETIME NULL,
  logoutTime      DATETIME NULL,
  LoginIP         VARCHAR(50) NULL,
  sessionID       VARCHAR(50) NULL,
  flag            VARCHAR(5) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblMemberBilling;
CREATE TABLE tblMemberBilling (
  intMemberBillId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NULL,
  vcFirstName     VARCHAR(50) NULL,
  vcLastName      VARCHAR(50) NULL,
  vcEmail         VARCHAR(50) NULL,
  vcAddress       VARCHAR(50) NULL,
  vcCity          VARCHAR(50) NULL,
  vcState         VARCHAR(50) NULL,
  vcZip           VARCHAR(20) NULL,
  intCountry      INT NULL,
  vcTransactionNo VARCHAR(50) NULL,
  vcProfileId     VARCHAR(50) NULL,
  vcOptionalTranNo VARCHAR(50) NULL,
  vcSuccess       VARCHAR(50) NULL,
  vcMessage       VARCHAR(100) NULL,
  intPlanType     INT NULL,
  vcCouponCode    VARCHAR(20) NULL,
  mAmount         DECIMAL(18,2) NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblMemberBilling_member (intMemberId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblMembersMessages;
CREATE TABLE tblMembersMessages (
  intMessageId    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intFromId       INT NULL,
  intToId         INT NULL,
  vcSubject       VARCHAR(100) NULL,
  vcMessage       TEXT NULL,                                 -- VarChar(5000)
  intAdTitle      INT NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,   -- sort field "A.dtDate"
  bRead           TINYINT(1) NOT NULL DEFAULT 0,
  intStatus       INT NOT NULL DEFAULT 1,
  KEY ix_tblMembersMessages_to (intToId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblFriends;
CREATE TABLE tblFriends (
  intFriendsId    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMyid         INT NOT NULL,
  intFriendid     INT NOT NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  intStatus       INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblCouponCode;
CREATE TABLE tblCouponCode (
  intCouponId     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcCouponCode    VARCHAR(50) NOT NULL,
  smValue         DECIMAL(18,2) NULL,
  dtExpDate       DATETIME NULL,
  intStatus       INT NOT NULL DEFAULT 1,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblCouponCode_code (vcCouponCode)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblRefferal;
CREATE TABLE tblRefferal (
  intRefferalId      INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId        INT NULL,                               -- referring member (RefferalInsert / RefferalCodeInsert @intMemberID)
  intClubId          INT NULL,                               -- referring club (RefferalCodeInsert @intClubID)
  vcCouponCode       VARCHAR(20) NULL,                       -- RefferalCouponInsert
  intRefUsedMemberId INT NULL,                               -- the new member who used the referral
  intAd              BIGINT NULL DEFAULT 0,                  -- vcwhere " intAD=1 "
  intSignUp          BIGINT NULL DEFAULT 0,                  -- vcwhere " intSignUp=1 "
  intHVT             BIGINT NULL DEFAULT 0,                  -- vcwhere " intHvt=1 "
  mAmount            DECIMAL(18,2) NULL,
  bPaid              TINYINT(1) NOT NULL DEFAULT 0,          -- RefferalPayOut
  dtPaidOn           DATETIME NULL,
  dtDate             DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblPayoutDate;
CREATE TABLE tblPayoutDate (
  intPayoutId       INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  dtNextPayoutDate  DATETIME NULL                            -- InsertUpdatePayoutDate(@dtPayoutDate); pages read dtNextPayoutDate
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- makes, models, categories
DROP TABLE IF EXISTS tblMake;
CREATE TABLE tblMake (
  intMake         INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcMake          VARCHAR(50) NOT NULL,
  intStatus       INT NOT NULL DEFAULT 1,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblModel;
CREATE TABLE tblModel (
  intModel        INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMake         INT NOT NULL,
  vcModel         VARCHAR(50) NOT NULL,
  vcYear          VARCHAR(10) NULL,                          -- only for _getdata.aspx "WHERE vcYear = @vcYear"
  intStatus       INT NOT NULL DEFAULT 1,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblModel_make (intMake)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblCategory;
CREATE TABLE tblCategory (
  intCategoryID   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcCategory      VARCHAR(50) NOT NULL,
  intType         INT NULL DEFAULT 1,                        -- 1 = vehicle category (e.intType=1), 2 = parts
  vcImage         VARCHAR(50) NULL,
  intStatus       INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblPartType;
CREATE TABLE tblPartType (
  intPartTypeID   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intCategoryID   INT NULL,
  vcPartType      VARCHAR(50) NOT NULL,
  intStatus       INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- ads / inventory
DROP TABLE IF EXISTS tblAdTitle;
CREATE TABLE tblAdTitle (
  intAdTitle      INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NULL,
  intNo           INT NULL,                                  -- VehicleInsert @intNo
  bInventory      TINYINT(1) NULL DEFAULT 0,                 -- 1 = dealer inventory vehicle (Vehicle* procs)
  vcTitle         VARCHAR(50) NULL,
  mPrice          DECIMAL(18,2) NULL,
  vcStockNumber   VARCHAR(50) NULL,
  bAuction        TINYINT(1) NULL DEFAULT 0,
  vcYear          VARCHAR(10) NULL,                          -- text; searches use cast(A.vcYear as int)
  intMake         INT NULL,
  vcMake          VARCHAR(50) NULL,                          -- typed make when not in tblMake
  intModel        INT NULL,
  vcModel         VARCHAR(50) NULL,                          -- typed model when not in tblModel
  intCategoryID   INT NULL,
  vcEngine        VARCHAR(50) NULL,
  vcTransmission  VARCHAR(50) NULL,
  vcInteriorColor VARCHAR(50) NULL,
  vcExteriorColor VARCHAR(50) NULL,
  vcMileage       VARCHAR(50) NULL,
  vcPartName      VARCHAR(50) NULL,
  vcDescription   TEXT NULL,                                 -- VarChar(5000)
  vcCity          VARCHAR(50) NULL,
  vcState         VARCHAR(50) NULL,                          -- state NAME
  vcName          VARCHAR(50) NULL,                          -- contact name
  vcPhone         VARCHAR(50) NULL,
  vcEmail         VARCHAR(50) NULL,
  exDate          DATETIME NULL,                             -- expiry (@exDate, UpdateExpDateAd @dtExpDate)
  intAdPlan       INT NULL,
  mPlanAmount     DECIMAL(18,2) NULL,
  intAdType       INT NULL DEFAULT 1,                        -- 1 vehicle, 2/4 parts (a.intAdType in (2,4)), ...
  intStatus       INT NOT NULL DEFAULT 1,                    -- 1 posted/unpaid, 2 active, 3 deleted, 4 sold
  bFeatured       TINYINT(1) NULL DEFAULT 0,
  intCommunity    INT NULL DEFAULT 0,                        -- DisplayCommunity: show in community
  vcCouponCode    VARCHAR(20) NULL,
  intHits         INT NOT NULL DEFAULT 0,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,   -- posted date ("order by a.dtDate")
  dtModified      DATETIME NULL,
  dtRenewed       DATETIME NULL,                             -- AdRenewUpdate
  KEY ix_tblAdTitle_member (intMemberId),
  KEY ix_tblAdTitle_make (intMake),
  KEY ix_tblAdTitle_model (intModel)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblAdPhoto;
CREATE TABLE tblAdPhoto (
  intAdPhotoId    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intAdTitle      INT NOT NULL,                              -- also @intVehicle of VehiclePhoto*
  vcImageName     VARCHAR(50) NULL,
  vcCaption       VARCHAR(50) NULL,
  intDefault      INT NOT NULL DEFAULT 0,                    -- VehiclePhotoDefault
  intStatus       INT NOT NULL DEFAULT 1,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblAdPhoto_ad (intAdTitle)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblAdPayment;
CREATE TABLE tblAdPayment (
  intAdPaymentId  INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intAdTitle      INT NULL,
  intMemberId     INT NULL,
  intAdPlan       INT NULL,
  mPlanAmount     DECIMAL(18,2) NULL,
  vcBFirstName    VARCHAR(50) NULL,
  vcBLastName     VARCHAR(50) NULL,
  vcBEmail        VARCHAR(50) NULL,
  vcBAddress      VARCHAR(50) NULL,
  vcBCity         VARCHAR(50) NULL,
  vcBState        VARCHAR(50) NULL,
  vcbZip          VARCHAR(50) NULL,
  intBCountry     INT NULL,
  vcTransactionNo VARCHAR(50) NULL,
  vcSuccess       VARCHAR(50) NULL,
  vcMessage       VARCHAR(100) NULL,
  intAdType       INT NULL,
  intStatus       INT NULL,
  exDate          DATETIME NULL,
  vcCouponCode    VARCHAR(20) NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblAdPayment_ad (intAdTitle)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblAdHit;
CREATE TABLE tblAdHit (
  intAdHitId      BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intAdTitle      BIGINT NULL,
  dtHitDate       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  vcIPAddress     VARCHAR(50) NULL,
  KEY ix_tblAdHit_ad (intAdTitle)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblGarage;
CREATE TABLE tblGarage (
  intGarageId     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NOT NULL,
  intAdTitle      INT NOT NULL,
  intCommunity    INT NOT NULL DEFAULT 0,                    -- DisplayCommunity @intCommunity (0/1)
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblGarage_member (intMemberId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblSavedSearch;
CREATE TABLE tblSavedSearch (
  intSavedSearch  INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NULL,
  vcName          VARCHAR(50) NULL,
  vcSearch        TEXT NULL,                                 -- Session["Search"] fragment
  vcCriteria      TEXT NULL,                                 -- Session["SearchDetails"]
  bAlert          TINYINT(1) NOT NULL DEFAULT 0,
  intType         INT NULL DEFAULT 1,
  intStatus       INT NOT NULL DEFAULT 1,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  dtLastAlert     DATETIME NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- valuation (HVT)
DROP TABLE IF EXISTS tblHVT;
CREATE TABLE tblHVT (
  intID           BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  dtEvalDate      DATETIME NULL,                             -- HVTInsert sends it as a C# date string
  vcYear          VARCHAR(50) NULL,
  vcMake          VARCHAR(50) NULL,
  vcModel         VARCHAR(50) NULL,
  vcExcellent     VARCHAR(50) NULL,                          -- values as uploaded (HVT.csv); numeric in the view
  vcGood          VARCHAR(50) NULL,
  vcFair          VARCHAR(50) NULL,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblHVT_ymm (vcYear, vcMake, vcModel),
  KEY ix_tblHVT_date (dtEvalDate)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblHVTPorfolio;
CREATE TABLE tblHVTPorfolio (
  intPorfolioId   BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     BIGINT NOT NULL,
  vcYear          VARCHAR(50) NULL,
  vcMake          VARCHAR(50) NULL,
  vcModel         VARCHAR(50) NULL,
  vcCondition     VARCHAR(50) NULL,                          -- 'Excellent' / 'Good' / 'Fair'
  dtFrom          DATETIME NULL,
  dtTo            DATETIME NULL,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblHVTPorfolio_member (intMemberId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblHVTHit;
CREATE TABLE tblHVTHit (
  intHVTHitId     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MemberId        INT NULL,
  CountFor        VARCHAR(50) NULL,                          -- which valuation page
  LastDt          DATETIME NULL,
  intCount        INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblHVTSubscribers;
CREATE TABLE tblHVTSubscribers (
  intSubscriberId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NULL,
  mAmount         DECIMAL(18,2) NULL,
  vcFirstName     VARCHAR(50) NULL,
  vcLastName      VARCHAR(50) NULL,
  vcEmail         VARCHAR(50) NULL,
  vcAddress       VARCHAR(50) NULL,
  vcCity          VARCHAR(50) NULL,
  vcState         VARCHAR(50) NULL,
  vcZip           VARCHAR(50) NULL,
  intCountry      INT NULL,
  vcTransactionNo VARCHAR(50) NULL,
  vcSuccess       VARCHAR(50) NULL,
  vcMessage       VARCHAR(100) NULL,
  dtExpiresOn     DATETIME NULL,                             -- UpdateExpDate(@dtExpDate) changes this
  vcCouponCode    VARCHAR(20) NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblHVTSubscribers_member (intMemberId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- community, clubs, events, forum
DROP TABLE IF EXISTS tblCommunity;
CREATE TABLE tblCommunity (
  intCommunity    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NULL,
  bProfile        TINYINT(1) NULL DEFAULT 0,
  intCategoryID   INT NULL,
  vcFDate         VARCHAR(10) NULL,                          -- from year
  vcTDate         VARCHAR(10) NULL,                          -- to year
  intMake         INT NULL,
  vcMake          VARCHAR(50) NULL,
  intModel        INT NULL,
  vcModel         VARCHAR(50) NULL,
  intClub         INT NULL,
  vcClub          VARCHAR(50) NULL,
  vcInterest      TEXT NULL,                                 -- VarChar(5000)
  vcImage         VARCHAR(50) NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblCommunity_member (intMemberId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblCommunityMake;
CREATE TABLE tblCommunityMake (
  intCommunityMakeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intCommunity    INT NOT NULL,
  intMake         INT NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblCommunityModel;
CREATE TABLE tblCommunityModel (
  intCommunityModelId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intCommunity    INT NOT NULL,
  intModel        INT NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblClub;
CREATE TABLE tblClub (
  intClub           INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcClub            VARCHAR(500) NOT NULL,
  dtFound           VARCHAR(10) NULL,                        -- text, as sent
  intClubAffliateId INT NULL,                                -- affiliated (national) club = tblClub.intClub
  vcAffliation      VARCHAR(500) NULL,
  dtFDate           VARCHAR(10) NULL,
  dtTDate           VARCHAR(10) NULL,
  vcMake            VARCHAR(50) NULL,
  vcModel           VARCHAR(50) NULL,
  vcNoMember        VARCHAR(50) NULL,
  vcRestriction     VARCHAR(50) NULL,
  intNewsLetter     INT NULL,
  vcDues            VARCHAR(50) NULL,
  vcAbout           TEXT NULL,                               -- VarChar(5000)
  vcImage           VARCHAR(50) NULL,
  vcFirstName       VARCHAR(50) NULL,
  vcLastName        VARCHAR(50) NULL,
  vcEmail           VARCHAR(50) NULL,
  vcStreet1         VARCHAR(50) NULL,
  vcStreet2         VARCHAR(50) NULL,
  vcCity            VARCHAR(50) NULL,
  vcState           VARCHAR(50) NULL,
  vcZip             VARCHAR(20) NULL,
  intCountry        INT NULL,
  vcWebsite         VARCHAR(100) NULL,
  bType             TINYINT(1) NULL DEFAULT 0,               -- 1 = national club (affiliate list)
  vcPhone           VARCHAR(50) NULL,
  vcFax             VARCHAR(50) NULL,
  vcReferralCode    VARCHAR(50) NULL,
  bFeatured         TINYINT(1) NULL DEFAULT 0,
  intStatus         INT NOT NULL DEFAULT 1,
  dtCreated         DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblClubCategory;
CREATE TABLE tblClubCategory (
  intClubCategoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intClub         INT NOT NULL,
  intCategoryID   INT NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblClubMake;
CREATE TABLE tblClubMake (
  intClubMakeId   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intClub         INT NOT NULL,
  intMake         INT NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblClubModel;
CREATE TABLE tblClubModel (
  intClubModelId  INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intClub         INT NOT NULL,
  intModel        INT NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblClubMakeModelNotListed;
CREATE TABLE tblClubMakeModelNotListed (
  intId           INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intClub         INT NOT NULL,
  vcMake          VARCHAR(50) NULL,
  vcModel         VARCHAR(50) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblEvents;
CREATE TABLE tblEvents (
  intEventId         INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcTitle            VARCHAR(50) NULL,
  intType            INT NULL,
  dtStartDate        DATETIME NULL,
  dtEndDate          DATETIME NULL,                          -- GetEvents @vcWhere " and a.dtEndDate>= getDate()"
  vcStartTime        VARCHAR(20) NULL,
  vcEndTime          VARCHAR(20) NULL,
  vcVenueName        VARCHAR(50) NULL,
  vcVenueAddress     VARCHAR(50) NULL,
  vcVenueCity        VARCHAR(50) NULL,
  intStateID         INT NULL,
  vcVenueImage       VARCHAR(100) NULL,
  vcVenueDescription TEXT NULL,                              -- VarChar(5000)
  vcContactPerson    VARCHAR(50) NULL,
  vcEmail            VARCHAR(50) NULL,
  vcPhone            VARCHAR(50) NULL,
  vcFax              VARCHAR(20) NULL,
  vcWebsite          VARCHAR(100) NULL,
  vcZip              VARCHAR(10) NULL,
  intStatus          INT NOT NULL DEFAULT 1,
  dtCreated          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblForumCategory;
CREATE TABLE tblForumCategory (
  intCatId        INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcCatName       VARCHAR(200) NOT NULL,
  intStatus       INT NOT NULL DEFAULT 1,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblForumPost;
CREATE TABLE tblForumPost (
  intForumPostId  INT NOT NULL AUTO_INCREMENT PRIMARY KEY,   -- a forum inside a category
  intCatId        INT NULL,
  vcPostTitle     VARCHAR(50) NULL,
  vcPostDesc      VARCHAR(200) NULL,
  intStatus       INT NOT NULL DEFAULT 1,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblForumTopic;
CREATE TABLE tblForumTopic (
  intForumTopicId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intForumPostId  INT NULL,
  vcName          VARCHAR(50) NULL,                          -- poster user name
  vcTopic         VARCHAR(100) NULL,
  intReplies      INT NOT NULL DEFAULT 0,                    -- IncrementForumTopicRepliesCount
  intViews        INT NOT NULL DEFAULT 0,                    -- IncrementForumTopicViewsCount
  dtLastDate      DATETIME NULL,                             -- last reply
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblForumTopic_post (intForumPostId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblForumReply;
CREATE TABLE tblForumReply (
  intForumReplyId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intForumTopicId INT NULL,
  vcName          VARCHAR(50) NULL,
  vcReply         TEXT NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblForumReply_topic (intForumTopicId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- dealers' businesses and web sites
DROP TABLE IF EXISTS tblBusinessCategory;
CREATE TABLE tblBusinessCategory (
  intBusinessId   INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcName          VARCHAR(50) NOT NULL,
  intStatus       INT NOT NULL DEFAULT 1
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblMemberBusiness;
CREATE TABLE tblMemberBusiness (
  intMBuisnessid  INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intMemberId     INT NOT NULL,
  bCater          TINYINT(1) NULL DEFAULT 0,
  vcCompanyName   VARCHAR(50) NULL,
  intBusinessId   INT NULL,
  vcPhone         VARCHAR(20) NULL,
  vcFax           VARCHAR(50) NULL,
  vcURL           VARCHAR(100) NULL,
  vcBEmail        VARCHAR(50) NULL,
  vcSAddress      VARCHAR(50) NULL,
  vcSAddress2     VARCHAR(50) NULL,
  vcCity          VARCHAR(50) NULL,
  vcState         VARCHAR(50) NULL,
  vcZip           VARCHAR(20) NULL,
  intCountry      INT NULL,
  vcAboutUs       TEXT NULL,
  vcImage         VARCHAR(50) NULL,
  vcMiniSiteName  VARCHAR(100) NULL,                         -- UpdateMiniWebSite sends VarChar(100)
  bFeatured       TINYINT(1) NULL DEFAULT 0,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblMemberBusiness_member (intMemberId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblDealerSite;
CREATE TABLE tblDealerSite (
  intDealerSiteId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  intDealerId     INT NOT NULL,                              -- tblMember.intMemberId
  intTempId       INT NULL,                                  -- chosen template (InsertDealerSiteDetails @intTempId)
  vcSiteColor     VARCHAR(50) NULL,
  vcSiteTitle     VARCHAR(100) NULL,
  vcHomeText      TEXT NULL,
  vcServicesText  TEXT NULL,
  vcLocateText    TEXT NULL,
  vcContactText   TEXT NULL,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  KEY ix_tblDealerSite_dealer (intDealerId)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- banners
DROP TABLE IF EXISTS tblBannerAds;
CREATE TABLE tblBannerAds (
  intBannerId     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcName          VARCHAR(50) NULL,                          -- advertiser
  vcEmailAddress  VARCHAR(100) NULL,
  intType         INT NULL,                                  -- placement type (right / footer)
  vcFileName      VARCHAR(100) NULL,                         -- image in BannerAds/
  vcWebAddress    VARCHAR(100) NULL,                         -- click-through URL
  vcPage          VARCHAR(100) NULL,                         -- tblBannerPages.vcPage
  vcBannerName    VARCHAR(50) NULL,
  intStatus       INT NOT NULL DEFAULT 0,                    -- BannerAdStatusUpdate (1 = active)
  intHits         INT NOT NULL DEFAULT 0,                    -- allowed hits (BannerAdStatusUpdate @intHits)
  intClicks       INT NOT NULL DEFAULT 0,                    -- BannerAdClickIncrement
  intViews        INT NOT NULL DEFAULT 0,
  dtCreated       DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblBannerPages;
CREATE TABLE tblBannerPages (
  intBannerPageId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcPage          VARCHAR(100) NOT NULL,                     -- DataValueField "vcPage"
  vcPageDesc      VARCHAR(100) NULL                          -- DataTextField "vcPageDesc"
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- site content, contact, newsletter
DROP TABLE IF EXISTS tblTestimonial;
CREATE TABLE tblTestimonial (
  intTestmonialid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcDescription   VARCHAR(500) NULL,
  vcName          VARCHAR(100) NULL,
  dtPost          DATETIME NULL,
  vcLocation      VARCHAR(50) NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblBugReport;
CREATE TABLE tblBugReport (
  intBugReport    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcName          VARCHAR(50) NULL,
  vcEmail         VARCHAR(50) NULL,
  vcDescription   TEXT NULL,                                 -- NVarChar(7000)
  intStatus       INT NOT NULL DEFAULT 0,                    -- 0 open, 1 fixed (UpdateBug)
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblContactUs;
CREATE TABLE tblContactUs (
  intContactID    INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcName          VARCHAR(20) NULL,
  vcEmail         VARCHAR(50) NULL,
  vcAddress       VARCHAR(50) NULL,
  vcJobTitle      VARCHAR(50) NULL,
  vcCompany       VARCHAR(50) NULL,
  vcCity          VARCHAR(50) NULL,
  vcStateName     VARCHAR(50) NULL,
  vcZip           VARCHAR(10) NULL,
  vcPhone         VARCHAR(20) NULL,
  vcFax           VARCHAR(50) NULL,
  vcComments      TEXT NULL,                                 -- NVarChar(7000)
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblNewsLetterSignUp;
CREATE TABLE tblNewsLetterSignUp (
  intSignUpId     INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcEmail         VARCHAR(50) NOT NULL,
  vcName          VARCHAR(50) NULL,
  intStatus       INT NOT NULL DEFAULT 1,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

DROP TABLE IF EXISTS tblNewsletter;
CREATE TABLE tblNewsletter (
  intNewsletterId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  vcTitle         VARCHAR(200) NULL,
  vcDescription   TEXT NULL,
  dtDate          DATETIME NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- views over the valuation table
-- MytblHVTView: one row per tblHVT row, values numeric, condition columns named as the
-- pages quote them: [Excellent] [Good] [Fair]; dtEdate = evaluation date (DATE) for the
-- "CAST(dtEdate AS DATETIME) between ..." filters.
CREATE VIEW MytblHVTView AS
SELECT h.intID,
       h.dtEvalDate,
       CAST(h.dtEvalDate AS DATE) AS dtEdate,
       h.vcYear,
       h.vcMake,
       h.vcModel,
       CAST(NULLIF(TRIM(REPLACE(REPLACE(h.vcExcellent, '$', ''), ',', '')), '') AS DECIMAL(18,2)) AS Excellent,
       CAST(NULLIF(TRIM(REPLACE(REPLACE(h.vcGood,      '$', ''), ',', '')), '') AS DECIMAL(18,2)) AS Good,
       CAST(NULLIF(TRIM(REPLACE(REPLACE(h.vcFair,      '$', ''), ',', '')), '') AS DECIMAL(18,2)) AS Fair,
       h.vcExcellent,
       h.vcGood,
       h.vcFair
FROM tblHVT h;

-- ViewtblHVTPorfolio: each saved portfolio entry joined to its valuation rows; Value is
-- the value for the entry's vcCondition (pages pivot "THEN  Value  END").
CREATE VIEW ViewtblHVTPorfolio AS
SELECT p.intPorfolioId,
       p.intMemberId,
       p.vcYear,
       p.vcMake,
       p.vcModel,
       p.vcCondition,
       p.dtFrom,
       p.dtTo,
       v.intID,
       v.dtEvalDate,
       v.dtEdate,
       v.Excellent,
       v.Good,
       v.Fair,
       CASE p.vcCondition
         WHEN 'Excellent' THEN v.Excellent
         WHEN 'Good'      THEN v.Good
         WHEN 'Fair'      THEN v.Fair
       END AS Value
FROM tblHVTPorfolio p
JOIN MytblHVTView v
  ON v.vcYear = p.vcYear AND v.vcMake = p.vcMake AND v.vcModel = p.vcModel;

-- ---------------------------------------------------------------- T-SQL functions the page text uses
DROP FUNCTION IF EXISTS getdate;
CREATE FUNCTION getdate() RETURNS DATETIME NOT DETERMINISTIC NO SQL RETURN NOW();

-- datename('mm', d) -> 'January'; 'yy'/'yyyy'/'year' -> '2008'; 'dd'/'day' -> '5';
-- 'dw'/'weekday' -> 'Monday'; 'qq' -> '1'.  (The page text writes datename(mm, d) with a
-- bare mm: quote it or replace the whole expression, see the notes at the top.)
DROP FUNCTION IF EXISTS datename;
CREATE FUNCTION datename(p_part VARCHAR(20), p_date DATETIME) RETURNS VARCHAR(30) DETERMINISTIC NO SQL
RETURN CASE LOWER(p_part)
         WHEN 'mm' THEN MONTHNAME(p_date) WHEN 'm' THEN MONTHNAME(p_date) WHEN 'month' THEN MONTHNAME(p_date)
         WHEN 'yy' THEN CAST(YEAR(p_date) AS CHAR) WHEN 'yyyy' THEN CAST(YEAR(p_date) AS CHAR) WHEN 'year' THEN CAST(YEAR(p_date) AS CHAR)
         WHEN 'dd' THEN CAST(DAY(p_date) AS CHAR) WHEN 'd' THEN CAST(DAY(p_date) AS CHAR) WHEN 'day' THEN CAST(DAY(p_date) AS CHAR)
         WHEN 'dw' THEN DAYNAME(p_date) WHEN 'weekday' THEN DAYNAME(p_date)
         WHEN 'qq' THEN CAST(QUARTER(p_date) AS CHAR) WHEN 'quarter' THEN CAST(QUARTER(p_date) AS CHAR)
         WHEN 'hh' THEN CAST(HOUR(p_date) AS CHAR) WHEN 'mi' THEN CAST(MINUTE(p_date) AS CHAR)
         ELSE NULL
       END;

SET FOREIGN_KEY_CHECKS = 1;

-- bugreport_list lists status 1 as open (its default view) and UpdateBug closes with 2,
-- so a report sent from report_a_bug starts open.
ALTER TABLE tblBugReport ALTER COLUMN intStatus SET DEFAULT 1;

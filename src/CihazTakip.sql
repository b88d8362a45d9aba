-- Cihaz Takip database: creates CihazTakip, its tables and the rows the screens need before anyone adds their own.
-- Run once on the SQL Server that the program reaches (Data Source=localhost, Windows authentication):
--     sqlcmd -S localhost -E -i src\CihazTakip.sql
-- Tables that exist already are left as they are.

IF DB_ID(N'CihazTakip') IS NULL
    CREATE DATABASE CihazTakip;
GO

USE CihazTakip;
GO

-- Positions: 1 and 2 open the Yetkili menu at login, 3 the Personel menu; sign-up offers those above 1.
IF OBJECT_ID(N'dbo.Tablo_Yetki', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.Tablo_Yetki (
        YetkiID  int          NOT NULL PRIMARY KEY,
        YetkiAdi nvarchar(50) NOT NULL
    );
    INSERT INTO dbo.Tablo_Yetki (YetkiID, YetkiAdi) VALUES
        (1, N'Yönetici'),
        (2, N'Yetkili'),
        (3, N'Personel');
END
GO

-- SignUp inserts without a column list, so the columns after PID keep this order.
-- The first row with P_Yetki 3 is "YOK", the empty place in a team; it has no user name or password.
IF OBJECT_ID(N'dbo.Tablo_Personel', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.Tablo_Personel (
        PID       int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        P_AdiSadi nvarchar(100) NOT NULL,
        P_KAdi    nvarchar(50)  NULL,
        P_Sifre   nvarchar(50)  NULL,
        P_Yetki   int           NOT NULL,
        P_Mail    nvarchar(100) NULL
    );
    INSERT INTO dbo.Tablo_Personel (P_AdiSadi, P_KAdi, P_Sifre, P_Yetki, P_Mail) VALUES (N'YOK', NULL, NULL, 3, NULL);
END
GO

-- Measurement types; TurID runs 1, 2, 3... in the order the lists show them.
IF OBJECT_ID(N'dbo.Tablo_Tur', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.Tablo_Tur (
        TurID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        TurAdi nvarchar(50) NOT NULL
    );
    INSERT INTO dbo.Tablo_Tur (TurAdi) VALUES
        (N'Gürültü'),
        (N'Titreşim'),
        (N'Aydınlatma'),
        (N'Termal Konfor'),
        (N'Toz');
END
GO

-- Device types (a device's Parametre).
IF OBJECT_ID(N'dbo.Tablo_CihazTurleri', N'U') IS NULL
BEGIN
    CREATE TABLE dbo.Tablo_CihazTurleri (
        CihazTurID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        CihazTurAdi nvarchar(50) NOT NULL
    );
    INSERT INTO dbo.Tablo_CihazTurleri (CihazTurAdi) VALUES
        (N'Ses Seviyesi Ölçer'),
        (N'Titreşim Ölçer'),
        (N'Lüksmetre'),
        (N'Termal Konfor Ölçer'),
        (N'Toz Örnekleme Pompası');
END
GO

-- Teams of up to five; empty places are NULL.
IF OBJECT_ID(N'dbo.Tablo_Takim', N'U') IS NULL
    CREATE TABLE dbo.Tablo_Takim (
        TID  int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        PID1 int NULL,
        PID2 int NULL,
        PID3 int NULL,
        PID4 int NULL,
        PID5 int NULL
    );
GO

-- Measurements: OlcumTuru is a TurID, OlcumDurumu 1 while the measurement goes on.
IF OBJECT_ID(N'dbo.Tablo_Olcum', N'U') IS NULL
    CREATE TABLE dbo.Tablo_Olcum (
        OlcumID          int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        OlcumYeri        nvarchar(100) NOT NULL,
        OlcumTuru        int           NULL,
        OlcumTarihi      date          NULL,
        OlcumBitisTarihi date          NULL,
        TID              int           NULL,
        OlcumDurumu      bit           NOT NULL,
        RefNo            nvarchar(50)  NULL
    );
GO

-- Devices: KullanimTuru is a TurID, Parametre a CihazTurID, KullanimDurumu 1 when the device can be used.
IF OBJECT_ID(N'dbo.Tablo_Cihaz', N'U') IS NULL
    CREATE TABLE dbo.Tablo_Cihaz (
        CihazID           int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        CihazAdi          nvarchar(100) NOT NULL,
        CihazSeriNo       nvarchar(50)  NOT NULL,
        CihazBarkod       nvarchar(50)  NULL,
        KullanimTuru      int           NULL,
        KullanimDurumu    bit           NOT NULL,
        KalibrasyonTarihi date          NULL,
        PlanlamaTarihi    date          NULL,
        Parametre         int           NULL
    );
GO

-- Devices assigned to a measurement; CihazDurumu turns 0 once the device is checked out.
IF OBJECT_ID(N'dbo.Tablo_Atanan', N'U') IS NULL
    CREATE TABLE dbo.Tablo_Atanan (
        CihazID          int  NULL,
        TID              int  NULL,
        OlcumID          int  NULL,
        AlinacakTarih    date NULL,
        BirakilacakTarih date NULL,
        CihazDurumu      bit  NOT NULL
    );
GO

-- Check-outs: Durum 1 while the device is out; the return fills BirakildigiTarihSaat and BirakanPID.
IF OBJECT_ID(N'dbo.Tablo_Alinan', N'U') IS NULL
    CREATE TABLE dbo.Tablo_Alinan (
        ID                   int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        CihazID              int      NULL,
        TID                  int      NULL,
        OlcumID              int      NULL,
        AlindigiTarihSaat    datetime NULL,
        Durum                bit      NOT NULL,
        AlanPID              int      NULL,
        BirakildigiTarihSaat datetime NULL,
        BirakanPID           int      NULL
    );
GO

-- Tables and seed rows of the CeaseFire back office (PostgreSQL). Ids are uuid; each table's key is its first column.
DROP SCHEMA IF EXISTS public CASCADE;
CREATE SCHEMA public;
CREATE EXTENSION pgcrypto;

CREATE TABLE StateMaster (
    StateID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    StateCode varchar(2) NOT NULL,
    StateName varchar(100) NOT NULL UNIQUE
);

CREATE TABLE CityMaster (
    CityID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CityCode varchar(20) NOT NULL UNIQUE,
    CityName varchar(100) NOT NULL,
    StateID uuid NOT NULL REFERENCES StateMaster,
    IsMetroCity boolean NOT NULL DEFAULT false,
    IsActive boolean NOT NULL DEFAULT true
);

CREATE TABLE CompanyMaster (
    CompanyID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    CompanyName varchar(200) NOT NULL CONSTRAINT "IX_CompanyName" UNIQUE,
    GSTNo varchar(15),
    RegistrationNo varchar(50),
    RegistrationDate date,
    PANNo varchar(10),
    STaxCategory varchar(100),
    CINNo varchar(21),
    ContactPerson varchar(100),
    Address varchar(500),
    Pincode varchar(10),
    CityID uuid REFERENCES CityMaster,
    Mobile varchar(20),
    Phone varchar(20),
    Email varchar(100),
    Website varchar(100),
    LogoPath varchar(200)
);

CREATE TABLE OfficeMaster (
    OfficeID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    OfficeCode varchar(20) NOT NULL UNIQUE,
    OfficeName varchar(100) NOT NULL,
    CompanyID uuid NOT NULL REFERENCES CompanyMaster
);

CREATE TABLE EmployeeMaster (
    EmployeeID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    EmployeeCode varchar(20) NOT NULL UNIQUE,
    EmployeeName varchar(100) NOT NULL,
    OfficeEmailID varchar(100),
    OfficeID uuid NOT NULL REFERENCES OfficeMaster,
    Password varchar(64) NOT NULL
);

CREATE TABLE DepartmentMaster (
    DepartmentID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    DepartmentName varchar(100) NOT NULL,
    ShortName varchar(20) NOT NULL,
    DepartmentHeadID uuid REFERENCES EmployeeMaster,
    IsActive boolean NOT NULL DEFAULT true
);

CREATE TABLE FinancialYearMaster (
    FinancialYearID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    StartYear integer NOT NULL UNIQUE,
    EndYear integer NOT NULL
);

CREATE TABLE QualificationMaster (
    QualificationID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    QualificationCode varchar(20) NOT NULL UNIQUE,
    QualificationName varchar(100) NOT NULL,
    IsActive boolean NOT NULL DEFAULT true
);

CREATE TABLE UserSession (
    SessionID uuid PRIMARY KEY DEFAULT gen_random_uuid(),
    EmployeeID uuid NOT NULL REFERENCES EmployeeMaster,
    LoginTime timestamp NOT NULL DEFAULT now(),
    IsActive boolean NOT NULL DEFAULT true
);

-- Every state and union territory with its GST state code.
INSERT INTO StateMaster (StateCode, StateName) VALUES
('01', 'Jammu and Kashmir'), ('02', 'Himachal Pradesh'), ('03', 'Punjab'), ('04', 'Chandigarh'),
('05', 'Uttarakhand'), ('06', 'Haryana'), ('07', 'Delhi'), ('08', 'Rajasthan'), ('09', 'Uttar Pradesh'),
('10', 'Bihar'), ('11', 'Sikkim'), ('12', 'Arunachal Pradesh'), ('13', 'Nagaland'), ('14', 'Manipur'),
('15', 'Mizoram'), ('16', 'Tripura'), ('17', 'Meghalaya'), ('18', 'Assam'), ('19', 'West Bengal'),
('20', 'Jharkhand'), ('21', 'Odisha'), ('22', 'Chhattisgarh'), ('23', 'Madhya Pradesh'), ('24', 'Gujarat'),
('26', 'Dadra and Nagar Haveli and Daman and Diu'), ('27', 'Maharashtra'), ('29', 'Karnataka'), ('30', 'Goa'),
('31', 'Lakshadweep'), ('32', 'Kerala'), ('33', 'Tamil Nadu'), ('34', 'Puducherry'),
('35', 'Andaman and Nicobar Islands'), ('36', 'Telangana'), ('37', 'Andhra Pradesh'), ('38', 'Ladakh');

INSERT INTO CityMaster (CityCode, CityName, StateID, IsMetroCity)
SELECT 'MUM', 'MUMBAI', StateID, true FROM StateMaster WHERE StateName = 'Maharashtra';

INSERT INTO CompanyMaster (CompanyName, GSTNo, PANNo, Address, Pincode, CityID)
SELECT 'CEASEFIRE INDUSTRIES LTD', '27AABCC1234D1Z5', 'AABCC1234D', 'ANDHERI EAST', '400069', CityID FROM CityMaster WHERE CityCode = 'MUM';

INSERT INTO OfficeMaster (OfficeCode, OfficeName, CompanyID)
SELECT 'HO', 'HEAD OFFICE', CompanyID FROM CompanyMaster;

-- Passwords are stored as salted bcrypt hashes (pgcrypto): ADMIN / admin123, E001 / e001pass, E002 / e002pass.
INSERT INTO EmployeeMaster (EmployeeCode, EmployeeName, OfficeEmailID, OfficeID, Password)
SELECT v.code, v.name, v.email, OfficeID, crypt(v.pass, gen_salt('bf', 10))
FROM OfficeMaster, (VALUES ('ADMIN', 'SUPER USER', 'admin@ceasefire.example', 'admin123'),
                           ('E001', 'RAVI KUMAR', 'ravi@ceasefire.example', 'e001pass'),
                           ('E002', 'ANITA SHARMA', 'anita@ceasefire.example', 'e002pass')) AS v(code, name, email, pass);
